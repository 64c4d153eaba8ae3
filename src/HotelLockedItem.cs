/*
 * Shows a locked adventure position, with a numbered list of unlock requirements and an unlock
 * button. SetData records PosID and writes one label per requirement in a fixed order: level, then
 * campaign, then each required value. Labels come from _getUnlockConditionLabel, which reuses or
 * creates them under ConditionListRoot and activates them. Labels left over from earlier calls are
 * hidden. A button click passes this item's GameObject to OnUnlockClick.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class HotelLockedItem : MonoBehaviour
{
    public GameObject UnlockBtn;
    public Transform ConditionListRoot;
    public Action<GameObject> OnUnlockClick;

    [HideInInspector]
    public int PosID;

    /// <summary>
    /// Label pool indexed by condition position. It grows on demand and never shrinks; unused
    /// entries are hidden.
    /// </summary>
    private List<UILabel> list_unlockConditon = new List<UILabel>();

    void Awake()
    {
        UIEventListener.Get(UnlockBtn).onClick = _onUnlockClick;
    }

    public void SetData(AdventurePositionSource posSource)
    {
        PosID = posSource.AdventurePositionID;
        // index is both the pool slot and the display number minus one. Level, campaign and one
        // value give "1.", "2." and "3.". Without a level requirement, the campaign becomes "1.".
        var index = 0;
        if (posSource.RequireLevel > 0)
        {
            var conditionLabel = _getUnlockConditionLabel(index);
            conditionLabel.text = (index + 1) + "." + TranslationHelper.Translate("Msg_XYWJDJDD") + string.Empty + posSource.RequireLevel + string.Empty + TranslationHelper.Translate("Msg_J") + string.Empty;
            index++;
        }
        if (posSource.RequireCampaignID > 0)
        {

            var conditionLabel = _getUnlockConditionLabel(index);
            // The campaign name is looked up by ID through SourceCache and shown inside 【】
            // brackets.
            conditionLabel.text =
                (index + 1) + "." + TranslationHelper.Translate("Msg_XYWCZY") + "【" + SourceCache<CampaignSource>.GetSource(posSource.RequireCampaignID).Name + "】";

            index++;
        }
        if (posSource.RequireValueList.Count > 0)
        {
            for (int i = 0, iMax = posSource.RequireValueList.Count; i < iMax; i++)
            {
                var gameValue = posSource.RequireValueList[i];
                var conditionLabel = _getUnlockConditionLabel(index);
                conditionLabel.text = (index + 1) + "." + TranslationHelper.Translate("Msg_XY") + string.Empty +
                    TranslationHelper.Translate(gameValue.Type.EnumToString()) + "x" + gameValue.Value;
                index++;
            }
        }
        // This hides labels from a previous SetData call that had more conditions than this one.
        for (int i = index; i < list_unlockConditon.Count; i++)
        {
            if (list_unlockConditon[i] != null)
            {
                list_unlockConditon[i].gameObject.SetActive(false);
            }
        }
    }

    private UILabel _getUnlockConditionLabel(int index)
    {
        var result = list_unlockConditon.GetOrCreateNewComponent(index, () =>
        {
            var go = AssetBundleLoader.getInstance().GetLoadGameObject("UI/Components/Hotel/HotelConditionLabel", null) as GameObject;
            var item = GameObject.Instantiate(go);
            item.transform.parent = ConditionListRoot;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            UILabel label = item.GetComponent<UILabel>();
            return label;
        });
        // Activation is needed because a reused label may have been hidden by an earlier SetData
        // call.
        result.gameObject.SetActive(true);
        return result;
    }

    private void _onUnlockClick(GameObject go)
    {
        if (OnUnlockClick != null)
        {
            // The handler receives this item's GameObject, not the clicked button.
            OnUnlockClick(this.gameObject);
        }
    }
}
