/*
 * Shows one objective's text. IsComplete scales the checkmark in or out and turns the label green
 * when complete or white when not.
 */
using Destiny.Game;
using UnityEngine;

public class ScoreTargetLabel : MonoBehaviour, IDataFill
{
    public UILabel TxtLabel;
    public UISprite CompleteSprite;
    public Objective Objective;

    private bool _isComplete;
    /// <summary>
    /// 设置对象数据
    /// </summary>
    /// <param name="obj"></param>
    public void SetData(object obj)
    {
        var data = (Objective)obj;
        Objective = data;
        TxtLabel.text = data.Text;
    }

    public bool IsComplete
    {
        get { return _isComplete; }
        set
        {
            _isComplete = value;
            // The checkmark is hidden by scaling it to zero instead of deactivating it.
            CompleteSprite.transform.localScale = value ? Vector3.one : Vector3.zero;
            TxtLabel.color = value ? new Color(0.5922f, 0.92549f, 0.02353f) : Color.white;
        }
    }
}
