/*
 * Shows one reputation entry in a list. SetData takes a PrestigeData_UI, and RefreshDisplay first
 * clears the visuals through Reset, then fills in the name, the icon and either the active state
 * or the locked state. In the active state it shows level and experience progress and a reward
 * prompt, and it highlights the name when this reputation is the one the player currently shows as
 * crown. Start binds the info button so that it passes the current source to InfoClickAction.
 */
using Destiny.Framework;
using Destiny.Game;

using UnityEngine;

public class PrestigeItem : MonoBehaviour, IDataFill{
    public UITexture IconSprite;
    public UILabel NameLabel;
    public GameObject ActivedObj;
    public UILabel LevelLabel;
    public ProgressBar ProgressReputation;
    public GameObject BtnInfo;
    public GameObject PromptObj;
    public GameObject LockedObj;

    public UILabel UnlockText;
    public System.Action<ReputationSource> InfoClickAction;

    public PrestigeData_UI CrownData;

    /// <summary>
    /// Set only in the active branch of RefreshDisplay, and HasReward reads it; it stays false
    /// while locked or before any data arrives.
    /// </summary>
    private bool _hasReward = false;

    #region 成员方法
    private void Start() {
        UIEventListener.Get(BtnInfo).onClick = OnInfoClick;
    }
    public void SetData(object obj){
        // A direct cast, so any other type throws; the view refreshes at once.
        CrownData = (PrestigeData_UI)obj;
        RefreshDisplay();
    }
    private void RefreshDisplay(){
        Reset();
        ReputationSource source = CrownData.Source;
        NameLabel.text = source.Name;

        Reputation data = CrownData.Data;
        NameLabel.text = source.Name;
        SetIcon(source.Icon);

        if(CrownData.IsActive){
            NGUITools.SetActive(ActivedObj, true);
            NGUITools.SetActive(LockedObj, false);
            BtnInfo.transform.localScale = Vector3.one;

            LevelLabel.text = string.Format("Lv.{0}", data.Level);
            LevelExpData exp = new LevelExpData(data.Level, ExpType.Reputation, data.Exp, data.ReputationID);
            // A negative LevelExp is treated as max level, so the bar is drawn full and reads MAX.
            bool isMax = exp.LevelExp < 0;
            if(isMax){
                ProgressReputation.SetText("MAX", 1f);
            }
            else{
                // For example, LevelExp 30 and LevelExpMax 120 show "30/120" with fill 0.25;
                // multiplying by 1f avoids integer division.
                ProgressReputation.SetText(exp.LevelExp + "/" + exp.LevelExpMax, exp.LevelExp * 1f / exp.LevelExpMax);
            }

            _hasReward = ReputationUIHelper.HasReputationReward(source.ReputationID);
            // Scaling to zero hides the prompt while leaving its object active.
            PromptObj.transform.localScale = !_hasReward ? Vector3.zero : Vector3.one;

            int curShowReputationID = LocalCache.Gamer.ReputationData.CrownReputationID;
            bool isUsed = curShowReputationID == source.ReputationID;
            // Only the reputation currently shown as crown gets a white, outlined name; the others
            // keep the brown plain style that Reset also sets.
            NameLabel.color = !isUsed ? new Color(63 / 255f, 37 / 255f, 9 / 255f) : Color.white;
            NameLabel.effectStyle= !isUsed ? UILabel.Effect.None : UILabel.Effect.Outline8;
            IconSprite.color = Color.white;
        }
        else{
            _hasReward = false;
            NGUITools.SetActive(ActivedObj, false);
            NGUITools.SetActive(LockedObj, true);
            IconSprite.color = UIHelper.CreateColor(this, 116, 116, 116, 255);
            // A nonzero campaign ID takes precedence over the unlock level; if both are zero,
            // UnlockText keeps whatever text it had before.
            if(source.DisplayCampaignID != 0){
                CampaignSource campaignSource = SourceCache<CampaignSource>.GetSource(source.DisplayCampaignID);
                string areaName = campaignSource == null ? 
                        "??" + TranslationHelper.Translate("Msg_QYM") + "??" : campaignSource.ZoneName;
                UnlockText.text = string.Format("??" + TranslationHelper.Translate("Msg_DD") + "{0}" + TranslationHelper.Translate("Msg_DQHJS") + "??", areaName);
            }
            else if(source.CrownUnlockLevel != 0){
                UnlockText.text = string.Format("??" + TranslationHelper.Translate("Msg_LTDDDJ") + "{0}" + TranslationHelper.Translate("Msg_JSn") + "??", source.CrownUnlockLevel);
            }
        }
    }
    private void SetIcon(string icon){
        // An empty name falls back to a default; otherwise, for example, "pre_3" loads
        // "PrestigeImg/pre_3_icon", and a null result falls back to the default texture.
        icon = icon == string.Empty ? "pre_1_icon" : icon;
        Texture2D tex = TextureLoadManager.GetTexture("PrestigeImg/" + icon + "_icon", false);
        if (tex == null){
            tex = TextureLoadManager.GetTexture("PrestigeImg/pre_1_icon", false);
        }
        IconSprite.mainTexture = tex;
    }
    private void Reset(){
        _hasReward = false;
        NameLabel.color = new Color(63 / 255f, 37 / 255f, 9 / 255f);
        NameLabel.effectStyle = UILabel.Effect.None;
        IconSprite.color = new Color(116 / 255f, 116 / 255f, 116 / 255f);
        NGUITools.SetActive(ActivedObj, false);
        NGUITools.SetActive(LockedObj, false);
    }
    private void OnInfoClick(GameObject go){
        // Clicks do nothing until a handler is assigned and data has been set.
        if (InfoClickAction != null && CrownData != null){
            InfoClickAction(CrownData.Source);
        }
    }
    #endregion
    #region 成员属性
    public bool HasReward{
        get {
            return _hasReward;
        }
    }
    #endregion
}
