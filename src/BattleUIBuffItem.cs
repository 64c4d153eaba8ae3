/*
 * Shows one status effect with its border, icon, stack count and a time bar. Awake hides the item,
 * and SetData fills it and makes it visible. While visible, Update refills the bar from elapsed
 * turns every frame. When the status runs past its full length, ShowTime hides the item and drops
 * the status, so the next SetData call starts it again.
 */
using Destiny.Game;
using UnityEngine;

/// <summary>
/// 状态条目
/// </summary>
public class BattleUIBuffItem : MonoBehaviour
{
    public UISprite SpriteBorder;
    public UISprite SpriteIcon;
    public UISprite SpriteTimeBar;
    public UILabel LabelNum;

    /// <summary>
    /// 状态
    /// </summary>
    private BattleStatus status;

    private void Awake()
    {
        // 隐藏
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// 设置
    /// </summary>
    /// <param name="pStatus"></param>
    public void SetData(BattleStatus pStatus)
    {
        // Passing the same status object again changes nothing, which avoids rebuilding the
        // sprites each time it is set.
        if (this.status == pStatus)
            return;

        this.status = pStatus;

        SpriteBorder.spriteName = UIHelper.GetBattleUIBuffBorder(status.Data.Type);
        AtlasHelper.SetAbilityIcon(SpriteIcon, status.Data.Icon, "S_10");

        // A single stack shows no number; only counts other than 1 are printed.
        if (status.StackNumber == 1)
        {
            LabelNum.text = string.Empty;
        }
        else
        {
            LabelNum.text = status.StackNumber.ToString();
        }

        this.ShowTime();

        if (this.gameObject.activeSelf == false)
        {
            this.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Unity calls Update only while the object is active, so the bar advances only after SetData
    /// has shown the item.
    /// </summary>
    private void Update()
    {
        this.ShowTime();
    }

    private void ShowTime()
    {
        if (status == null)
        {
            this.gameObject.SetActive(false);
            return;
        }

        int spendDuration = GameControl.Instance.CoreExecutor.GetTurn(true) - status.InitialDuration;
        int maxDuration = status.Duration + status.PauseDuration;

        // Full length is Duration plus PauseDuration. Example: 50 turns spent out of 80 + 20 gives
        // a fill of 0.5.
        float value = spendDuration * 1f / maxDuration;
        // A value of exactly 1 still shows a full bar; the item hides only once the value passes
        // 1.
        if (value > 1f)
        {
            value = 1f;

            // 隐藏
            this.gameObject.SetActive(false);
            this.status = null;
        }
        SpriteTimeBar.fillAmount = value;
    }
}
