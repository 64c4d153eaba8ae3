/*
 * Gives spButton press feedback. While pressed, its local position (IsMove) or local scale
 * (IsScale) is set to vecMove, and on release it returns to the value captured on the first press.
 * A press also plays the click sound when a SoundManager exists.
 */
using UnityEngine;

public class ButtonMove : MonoBehaviour
{
    public UISprite spButton;

    /// <summary>
    /// An absolute value, not an offset, used as a position or a scale depending on the flags.
    /// </summary>
    public Vector3 vecMove;

    public bool IsMove;
    public bool IsScale;
    Vector3 defPos;

    Transform mTrans;
    bool hasInit = false;
    void OnPress(bool isDown)
    {
        if (!hasInit)
        {
            mTrans = spButton.transform;
            // IsMove wins when both flags are set. defPos holds a scale when IsScale is used.
            if (IsMove)
            {
                defPos = mTrans.localPosition;
            }
            else if (IsScale)
            {
                defPos = mTrans.localScale;
            }
            hasInit = true;

        }

        if (isDown)
        {
            if (IsMove)
            {
                mTrans.localPosition = vecMove;
            }
            else if (IsScale)
            {
                mTrans.localScale = vecMove;
            }
            if (SoundManager.Instance != null)
            SoundManager.Instance.PlaySoundReturnUniqueByType(Destiny.Game.SoundTriggerType.ButtonClick);
        }
        else
        {
            if (IsMove)
            {
                mTrans.localPosition = defPos;
            }
            else if (IsScale)
            {
                mTrans.localScale = defPos;
            }
        }
    }
}
