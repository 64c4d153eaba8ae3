using Destiny.Game;
using UnityEngine;

/// <summary>
/// Hall reward item.
/// </summary>
public class HallRewardItem : MonoBehaviour 
{
    /// <summary>
    /// The item icon.
    /// </summary>
    public ItemIcon ItemIcon;
    
    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // Tooltips are turned on in Start, so they apply after the first frame even if data was
        // set before it.
        this.ItemIcon.ShowTip = true;
    }

    /// <summary>
    /// Sets the item data.
    /// </summary>
    /// <param name="item">Item.</param>
    public void SetItemData(Item item)
    {
        this.ItemIcon.SetData(item);
        // NeedNum is set after SetData so the count is shown on every icon this item fills.
        this.ItemIcon.NeedNum = true;
    }

    /// <summary>
    /// Sets the game value.
    /// </summary>
    /// <param name="reward">Reward.</param>
    public void SetGameValue(GameValue reward)
    {
        this.ItemIcon.SetGameValue(reward);
        this.ItemIcon.NeedNum = true;
    }
}
