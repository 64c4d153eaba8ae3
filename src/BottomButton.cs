/*
 * Toggles a highlight on a bottom button by scaling its shine sprite to full size or to zero,
 * starting unhighlighted.
 */
using UnityEngine;

public class BottomButton : MonoBehaviour
{
    public UISprite SPIcon;

    public Transform ShineSprite;

    private void Start()
    {
        SetState(false);
    }

    public void SetState(bool isClicked)
    {
        if (!ShineSprite.gameObject.activeSelf)
        {
            ShineSprite.gameObject.SetActive(true);
        }
        ShineSprite.localScale = ((!isClicked) ? Vector3.zero : Vector3.one);
    }
}
