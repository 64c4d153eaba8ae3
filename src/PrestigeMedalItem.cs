/*
 * A medal cell for one reputation source. SetData stores the source and redraws the cell. The
 * medal the player currently has crowned is highlighted and its collider turned off. Any other
 * medal shows lock text and a black tint until its reputation is active. The collider is fetched
 * in Awake, so Awake has to run before SetData.
 */
using UnityEngine;
using Destiny.Game;
/// <summary>
/// 声望物品勋章
/// </summary>
public class PrestigeMedalItem : MonoBehaviour, IDataFill
{

    public UILabel NameLabel;
    /// <summary>
    /// 图标
    /// </summary>
    public UITexture MedalIcon;
    /// <summary>
    /// 发亮对象 如果当前使用了此声望
    /// </summary>
    public GameObject LightObj;
    /// <summary>
    /// 等级限制数据
    /// </summary>
    public UILabel LockedTxt;

    /// <summary>
    /// 声望数据
    /// </summary>
    public ReputationSource reputationData;


    BoxCollider mCollider;

    void Awake()
    {
        mCollider = GetComponent<BoxCollider>();
    }
    #region 工具
    /// <summary>
    /// 设置数据 从DragMaskContiner中传来的数据 进去重新自己刷新
    /// </summary>
    /// <param name="obj"></param>
    public void SetData(object obj)
    {
        reputationData = (ReputationSource)obj;
        refreshDisplay();
    }
    /// <summary>
    /// 刷新显示
    /// </summary>
    void refreshDisplay()
    {
        // The ID of the crowned reputation, compared with this cell's ID.
        int nowUsedReputationID = LocalCache.Gamer.ReputationData.CrownReputationID;//当前使用的声望

        NameLabel.text = reputationData.Name;
        SetIcon(reputationData.Icon);
        if (reputationData.ReputationID == nowUsedReputationID)//正好等于当前选择的称号
        {//选中模式
            NGUITools.SetActive(LightObj, true);
            // The collider is turned off so the current medal takes no clicks.
            mCollider.enabled = false;
        }
        else
        {//可以选中模式
            // The selected branch does not set LockedTxt or the icon colour, so a cell that was
            // drawn unselected before keeps those values.
            NGUITools.SetActive(LightObj, false);
            // Active: white icon, collider on, lock text hidden. Inactive: black icon, collider
            // off, unlock-level text shown.
            bool isActived = ReputationUIHelper.IsReputationActive(reputationData.ReputationID);
            NGUITools.SetActive(LockedTxt.gameObject, !isActived);//是否激活
            mCollider.enabled = isActived;
            MedalIcon.color = isActived ? Color.white : Color.black;
            LockedTxt.text = "声望等级" + reputationData.CrownUnlockLevel + "级解锁";
        }
    }
    /// <summary>
    /// 设置图片
    /// </summary>
    /// <param name="icon"></param>
    void SetIcon(string icon)
    {
        // An empty icon name falls back to pre_1, and so does a texture that fails to load.
        icon = icon == string.Empty ? "pre_1" : icon;
        var texture = TextureLoadManager.GetTexture("PrestigeImg/" + icon);
        if (texture == null)
        {
            texture = TextureLoadManager.GetTexture("PrestigeImg/" + "pre_1");
        }
        MedalIcon.mainTexture = texture;
    }
    #endregion
}
