/*
 * Fills one row of a list of places where a material can be obtained, using a Redirection passed
 * to SetData. SetData stores the redirection and calls Reset to blank the row. It then switches on
 * the redirection type to a helper that picks an icon, writes text into one of three areas (the
 * PlaceObj location panel, the FromObj source panel, or txtDescription) and decides whether BtnGo
 * is shown. The stored redirection is shared with the click handlers: OnGoClick passes it to
 * OnGotoAction, and OnDetailClick parses its ID again to list dungeon requirements. SetStone is
 * meant to run after SetData, and IsLocked reports whether a lock panel ended up active.
 */
using System;
using System.Linq;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

//一个物品获取项

public class MaterialFromItem : MonoBehaviour, IDataFill
{
    /// <summary>
    /// Icon sprite for the source. Most branches set it by sprite name only; setThemeActivityIcon
    /// may also swap its atlas.
    /// </summary>
    public UISprite MaterialIcon;
    /// <summary>
    /// Optional label for the translated type name. SetData null-checks it before the first write.
    /// </summary>
    public UILabel txtMaterial;
    
    /// <summary>
    /// Location panel. PlaceZone, PlaceTown, PlaceBattle and PlaceType are filled for campaign,
    /// dungeon, copy, mijing and locked prestige rows.
    /// </summary>
    public GameObject PlaceObj;
    public UILabel PlaceZone;
    public UILabel PlaceTown;
    public UILabel PlaceBattle;
    /// <summary>
    /// Suffix label. Only renewDungeonData writes a non-empty value, for activity-type lands.
    /// </summary>
    public UILabel PlaceType;
    
    /// <summary>
    /// Source panel: TxtFrom sits between optional prefix and postfix labels. Reset hides this
    /// panel but does not clear the text of these three labels.
    /// </summary>
    public GameObject FromObj;
    public UILabel txtFromPrefix;
    public UILabel TxtFrom;
    public UILabel txtFromPostFix;
    
    /// <summary>
    /// Lock panel with its reason in LockedTxt. Its active state is exactly what IsLocked reports.
    /// </summary>
    public GameObject LockObj;
    public UILabel LockedTxt;

    /// <summary>
    /// Hidden and shown by scale rather than by activation. Reset collapses it to zero, and only
    /// the activity-dungeon lock path scales it back to one.
    /// </summary>
    public GameObject BtnDetail;
    /// <summary>
    /// Set inactive by Reset and by each lock branch that uses NGUITools.
    /// </summary>
    public GameObject LockBg;

    /// <summary>
    /// Optional free-text label. Every write to it in this class is null-checked first.
    /// </summary>
    public UILabel txtDescription;
    /// <summary>
    /// Each branch decides whether this is visible. Reset hides it and re-enables it, so a disabled
    /// state from a completed copy does not carry over to the next SetData.
    /// </summary>
    public ButtonBase BtnGo;
    /// <summary>
    /// Shown only by SetStone and hidden again by Reset.
    /// </summary>
    public UILabel txtGetted;
    
    /// <summary>
    /// SetData sets this to MaterialSouceType.Item whatever the redirection type is.
    /// </summary>
    [HideInInspector]
    public MaterialSouceType sourceType;
    
    /// <summary>
    /// The last value passed to SetData. The click handlers, renewMijingData, renewPrestige and
    /// renewGod read its ID directly rather than a parameter.
    /// </summary>
    public Redirection redirection;

    /// <summary>
    /// Invoked by OnGoClick with the current redirection. When it is null, clicks on BtnGo do
    /// nothing.
    /// </summary>
    public Action<Redirection> OnGotoAction;

    [HideInInspector]
    public int Index;

    /// <summary>
    /// Unity calls Start before the component's first frame update, not on instantiation, so
    /// SetData may already have filled the row by now. That is harmless because the handlers read
    /// redirection only when a click happens. Assigning onClick replaces any handler already set on
    /// those objects.
    /// </summary>
    void Start()
    {
        UIEventListener.Get(BtnGo.gameObject).onClick = OnGoClick;
        UIEventListener.Get(BtnDetail).onClick = OnDetailClick;
        PlaceBattle.color = UIHelper.CreateColor(this, 100, 65, 39, 255);

        BtnGo.Text = TranslationHelper.Translate("Msg_QW");
    }

    /// <summary>
    /// Expects obj to be a Destiny.Game.Redirection; the explicit cast throws for any other type.
    /// The row is rebuilt from scratch on every call, so the same instance can be reused for
    /// another redirection.
    /// </summary>
    public void SetData(object obj)
    {
        sourceType = MaterialSouceType.Item;
       
        redirection = (Destiny.Game.Redirection)obj;
        
        // Must run before the switch because the branches below only turn panels and buttons on.
        // Without it, a reused row would keep the lock, location or button state of its previous
        // data.
        Reset();
        
        if (txtMaterial != null)
        {
            txtMaterial.text = TranslationHelper.Translate(redirection.Type.EnumToString());
        }
        
        // The switch is the last statement, so a return inside a case behaves like break. Types
        // with no case, and cases whose lookup fails, leave the row as Reset left it, with only
        // txtMaterial filled.
        switch (redirection.Type)
        {
            case RedirectionType.Campaign:
                renewCampaignData(redirection.ID);
                break;
            case RedirectionType.Dungeons:
                renewDungeonData(redirection.ID);
                break;
            case RedirectionType.Copy:
                renewCopyData(redirection.ID);
                break;
            case RedirectionType.Lottery:
                // An empty ID shows the translated generic lottery text; any other ID is shown as
                // the source text exactly as given.
                if (string.IsNullOrEmpty(redirection.ID))
                {
                    // Most fixed-source rows bracket their text with the Color.FromRGB(0x644127)
                    // prefix and the Color.White suffix, as here.
                    renewFromContent(Color.FromRGB(0x644127) + TranslationHelper.Translate("Msg_CJ") + Color.White, "channel_lottery");
                }
                else
                {
                    renewFromContent(redirection.ID, "channel_lottery");
                }
                break;
            //成就
            case RedirectionType.Achievement:
                renewFromContent(Color.FromRGB(0x644127) + TranslationHelper.Translate("Msg_CJn") + Color.White, "channel_achievement");
                break;
            case RedirectionType.ArenaShop:
                renewFromContent(Color.FromRGB(0x644127) + TranslationHelper.Translate("Msg_YZSLDH") + Color.White, "channel_arena");
                break;
            case RedirectionType.Shop:
                // With an ID, the ID is parsed with an unguarded Int32.Parse, so a non-numeric ID
                // throws out of SetData.
                if (string.IsNullOrEmpty(redirection.ID))
                {
                    renewFromContent(Color.FromRGB(0x644127) + TranslationHelper.Translate("Msg_JXC") + Color.White, "channel_shop");
                }
                else
                {
                    // When the shop exists, its name replaces both the source text and the type
                    // label written earlier in SetData. When it is missing, the generic shop text
                    // is used instead.
                    var shop = SourceCache<ShopSource>.GetSource(Int32.Parse(redirection.ID));
                    if (shop != null)
                    {
                        renewFromContent(shop.Name, "channel_shop");
                        txtMaterial.text = shop.Name;
                    }
                    else
                        renewFromContent(Color.FromRGB(0x644127) + TranslationHelper.Translate("Msg_JXC") + Color.White, "channel_shop");
                }
                break;
            case RedirectionType.AcademyShop:
                renewFromContent(Color.FromRGB(0x644127) + TranslationHelper.Translate("Msg_YJSDH") + Color.White, "channel_academy");
                break;
            case RedirectionType.Acitivity:
                renewFromContent(Color.FromRGB(0x644127) + TranslationHelper.Translate("Acitivity") + Color.White, "channel_activity");
                break;
            case RedirectionType.Quest:
                renewFromContent(Color.FromRGB(0x644127) + TranslationHelper.Translate("Msg_RW") + Color.White, "channel_main_quest");
                break;
            case RedirectionType.EquipForge:
                renewFromContent(Color.FromRGB(0x644127) + TranslationHelper.Translate("Msg_TJPRL") + Color.White, "channel_decompose");
                break;
            case RedirectionType.AdventureHotel:
                renewFromContent(Color.FromRGB(0x644127) + TranslationHelper.Translate("Msg_MXZLG") + Color.White, "channel_hotel");
                break;
            case RedirectionType.EquipDecompose:
                renewFromContent(Color.FromRGB(0x644127) + TranslationHelper.Translate("Msg_TJPFJ") + Color.White, "channel_decompose");
                break;
            case RedirectionType.SmithyOre:
                renewFromContent(Color.FromRGB(0x644127) + TranslationHelper.Translate("Msg_TJPRL") + Color.White, "channel_decompose");
                break;
            case RedirectionType.Treasuremap:
                // Empty IDs and unknown treasure map sources end the case with nothing shown.
                if (string.IsNullOrEmpty(redirection.ID))
                    break;
                var treaID = Int32.Parse(redirection.ID);
                var item =  SourceCache<TreasuremapSource>.GetSource(treaID);
                if (item==null)
                    break;
                var name = item.Name;
                renewFromContent(name, "channel_treasure");
                break;
            case RedirectionType.TotalSign://累计签到
                renewFromContent(Color.FromRGB(0x644127) + TranslationHelper.Translate("Msg_LJQD") + Color.White, "icon_sign");
                break;
            case RedirectionType.NoviceReward://新手福利
                renewFromContent(Color.FromRGB(0x644127) + TranslationHelper.Translate("Msg_XSFL") + Color.White, "icon_novice");
                break;
            case RedirectionType.PrestigeShop://声望商店
                // The ID is parsed without a guard, so an empty or non-numeric ID throws here.
                renewReputationShop(Int32.Parse(redirection.ID));
                break;
            case RedirectionType.DailyQuest:
                renewFromContent(Color.FromRGB(0x644127) + TranslationHelper.Translate("Msg_MRRW") + Color.White, "icon_questDaily");
                break;
            case RedirectionType.MiJingUI://密境
                renewMijingData(redirection.ID);
                break;
            case RedirectionType.TreasuremapBox://藏宝图
                if (string.IsNullOrEmpty(redirection.ID))
                    break;
                var id = Int32.Parse(redirection.ID);
                // The ID is matched against ItemID of the cached treasure maps rather than used as
                // a source key. List.Find returns the first match or null.
                var fromItem = TreasuremapCache.Instance.ListTreasuremaps.Find(t => t.ItemID == id);
                if (fromItem == null)
                    break;
                var itemName = fromItem.Name;
                renewFromContent(itemName, "channel_treasure");
                break;
            case RedirectionType.PrestigeReward:
                renewPrestige(redirection.ID);
                break;
            case RedirectionType.VoidTest:
                renewFromContent(Color.FromRGB(0x644127) + TranslationHelper.Translate("VoidTest") + Color.White, "channel_void");
                break;
            case RedirectionType.VoidTestShop:
                renewFromContent(Color.FromRGB(0x644127) + TranslationHelper.Translate("VoidTestShop") + Color.White, "channel_void");
                break;
            case RedirectionType.GainGod:
                renewGod(redirection.ID);
                break;
            // All three types share one helper, which picks the prefix, postfix and icon from the
            // type and shows the ID text directly.
            case RedirectionType.DramaQuest:
            case RedirectionType.DramaBranchQuest:
            case RedirectionType.ReputatioinNPC:
                renewPrestigeContent(redirection.Type, redirection.ID);
                break;
            case RedirectionType.WorldQuest:
                // The ID is '|'-separated and only its first field is shown. Split always returns
                // at least one element, so an ID without '|' is used whole: "Guild|x" formats
                // "Guild" into the message.
                MaterialIcon.spriteName = "system_worldQuest";
                if (txtDescription != null)
                {
                    var strs = redirection.ID.Split('|');
                    if (strs.Length > 0)
                    {
                        txtDescription.text = string.Format(TranslationHelper.Translate("Msg_SJRWLY"), strs.Get(0));
                    }
                }

                // The go button is shown even when txtDescription is not assigned.
                UnityHelper.SetGOActive(BtnGo, true);
                break;
            case RedirectionType.AdventureGuide:
                renewFromContent(TranslationHelper.Translate("AdventureGuide"), "icon_adventureGuide");
                break;
            case RedirectionType.RankingGame:
                // ID "1" selects the alternate message. An empty ID or any other number selects
                // the default message, and a non-numeric ID throws from Int32.Parse.
                if (string.IsNullOrEmpty(redirection.ID))
                {
                    setDescriptionMaterial("getfrom", TranslationHelper.Translate("Msg_CPWSSLBXHD"), true);
                }
                else
                {
                    var gameType = Int32.Parse(redirection.ID);
                    if (gameType == 1)
                    {
                        setDescriptionMaterial("getfrom", TranslationHelper.Translate("Msg_PWSDHSDHD"), true);
                    }
                    else
                    {
                        setDescriptionMaterial("getfrom", TranslationHelper.Translate("Msg_CPWSSLBXHD"), true);
                    }
                }
                break;
            
            case RedirectionType.Wanted:
                // Set before either branch runs. Reset does not restore this font size.
                TxtFrom.fontSize = 24;
                if (string.IsNullOrEmpty(redirection.ID))
                {
                    renewFromContent(TranslationHelper.Translate("Wanted"), "icon_badguy_list");
                }
                else
                {
                    int wantedId = 0;
                    // A non-numeric ID throws inside the try and lands in the catch, which shows
                    // the raw ID. A numeric ID with no source leaves FromObj hidden.
                    try
                    {
                        wantedId = Int32.Parse(redirection.ID);
                        var wantedInfo = SourceCache<WantedSource>.GetSource(wantedId);
                        if (wantedInfo != null)
                        {
                            renewFromContent(wantedInfo.Name, "icon_badguy_list");
                        }
                    }
                    catch (Exception)
                    {
                        renewFromContent(redirection.ID, "icon_badguy_list");
                        break;
                    }
                }
                break;
            case RedirectionType.SpecialShop:
                renewFromContent(TranslationHelper.Translate("SpecialShop"), "icon_special_shop");
                break;
            case RedirectionType.CopyTreasure:
                // The ID is parsed unguarded. A missing copy returns with only the type label
                // filled.
                var copyInfo = SourceCache<CopySource>.GetSource(Int32.Parse(redirection.ID));
                if(copyInfo == null)
                    return;
                UIHelper.SetIcon(MaterialIcon, "channel_copy_box");
                // A locked copy shows the translated reason in the lock panel, and the go button
                // stays hidden.
                var unlock = CopyUIHelper.IsCopyUnlocked(copyInfo.CopyID);
                if (!unlock)
                {
                    NGUITools.SetActive(LockObj, true);
                    NGUITools.SetActive(LockBg, false);
                    PlaceBattle.text = "";
                    LockedTxt.text = TranslationHelper.Translate("Msg_TGQZFBJS");
                    if (txtDescription != null)
                        txtDescription.text = "";
                }
                else
                {
                    // Only copies with CopyLevel above 1 consult the treasure status. Completed
                    // ones show the go button with SetButtonEnable(false, true) and the name plus
                    // a suffix. Incomplete ones get a description with chapter and copy names.
                    // Level-1 copies just get the button.
                    if (copyInfo.CopyLevel > 1)
                    {
                        var status = CopyHelper.GetCopyTreasureStatus(copyInfo);
                        if (status == CopyTreasureStatus.Complete)
                        {
                            UnityHelper.SetGOActive(BtnGo, true);
                            BtnGo.SetButtonEnable(false, true);
                            PlaceBattle.text = copyInfo.Name +TranslationHelper.Translate("Msg_YTG");
                            return;
                        }
                        else
                        {
                            if (txtDescription != null)
                            {
                                UIHelper.SetTransFormat(txtDescription, "Msg_FBBZJSLYTS", CopyUIHelper.GetChapterNameByCopy(copyInfo), copyInfo.Name);
                            }
                        }
                    }
                    UnityHelper.SetGOActive(BtnGo, true);
                }
                break;
            case RedirectionType.ThemeActivityShop:
                // Sets the sprite by name first. setThemeActivityIcon, called with no ID, then
                // uses the player's current activity and replaces that sprite if the activity
                // source exists.
                setDescriptionMaterial("icon_christmas", TranslationHelper.Translate("Msg_ZTHDJSLYTS"), true);
                setThemeActivityIcon();
                break;
            case RedirectionType.AdventurePoint:
                // The ID is a town source key, parsed unguarded; the town's zone name and town
                // name are formatted into the message.
                var townInfo = SourceCache<TownSource>.GetSource(Int32.Parse(redirection.ID));
                if(townInfo == null)
                    return;
                setDescriptionMaterial("area_boss", string.Format(TranslationHelper.Translate("Msg_MXDJSLYTS"), townInfo.ZoneName, townInfo.Name), true);
                break;
            case RedirectionType.EquipReform:
                renewFromContent(TranslationHelper.Translate(RedirectionType.EquipReform.EnumToString()), "channel_decompose");
                break;
            case RedirectionType.HeroUnlock:
                // Empty IDs return at once. A non-numeric ID or a missing hero source breaks out
                // with nothing shown; otherwise the title and name are concatenated into the
                // message and the go button is shown.
                if (string.IsNullOrEmpty(redirection.ID))
                {
                    return;
                }
                int heroId = 0;
                try
                {
                    heroId = Int32.Parse(redirection.ID);
                    var heroData = SourceCache<HeroSource>.GetSource(heroId);
                    if (heroData == null)
                    {
                        break;
                    }
                    setDescriptionMaterial("icon_hero_unlock", string.Format(TranslationHelper.Translate("Msg_HDYXJKJS"), heroData.Title + heroData.Name), true);
                }
                catch (Exception)
                {
                    break;
                }
                break;
            case RedirectionType.ExchangeCDKey:
                setDescriptionMaterial("icon_setting", TranslationHelper.Translate("Msg_SYDHMDHHD"), true);
                break;
            // The same guarded pattern as HeroUnlock, but the ID is an item source key and showBtn
            // is false, so no go button appears.
            case RedirectionType.Fashion:
                if (string.IsNullOrEmpty(redirection.ID))
                {
                    return;
                }
                int fashionId = 0;
                try
                {
                    fashionId = Int32.Parse(redirection.ID);
                    var fashionItem = SourceCache<ItemSource>.GetSource(fashionId);
                    if (fashionItem == null)
                    {
                        break;
                    }
                    setDescriptionMaterial("icon_fashion", string.Format(TranslationHelper.Translate("Msg_HDSZJKJS"), fashionItem.Name),false);
                }
                catch (Exception)
                {
                    break;
                }
                break;
            case RedirectionType.SpecialActivity:
                // The ID itself is the description text. It is wrapped in color markup unless it
                // already contains "[-]".
                setDescriptionMaterial("channel_activity", redirection.ID,false);
                break;
            case RedirectionType.TestReward:
                // showBtn is left at its default of false, so this row has no go button.
                setDescriptionMaterial("icon_test_reward", TranslationHelper.Translate("Msg_NBWJCSZX"));
                break;
            case RedirectionType.Canteen:
                // Meal ID 2 selects the alternate message. An empty ID or any other number shows
                // the default, and a non-numeric ID throws.
                if (string.IsNullOrEmpty(redirection.ID))
                {
                    setDescriptionMaterial("icon_buff", TranslationHelper.Translate("Msg_LLWZZLY"), true);
                }
                else
                {
                    int mealId = Int32.Parse(redirection.ID);
                    if (mealId == 2)
                    {
                        setDescriptionMaterial("icon_buff", TranslationHelper.Translate("Msg_LLWDHLY"), true);
                    }
                    else
                    {
                        setDescriptionMaterial("icon_buff", TranslationHelper.Translate("Msg_LLWZZLY"), true);
                    }
                }
                break;
            case RedirectionType.ThemeActivity:
                // An empty ID returns, and a parse failure or missing source breaks before the
                // icon call. Only a found activity reaches setThemeActivityIcon.
                if (string.IsNullOrEmpty(redirection.ID))
                {
                    return;
                }
                int activityId = 0;
                try
                {
                    activityId = Int32.Parse(redirection.ID);
                    var activityData = SourceCache<SpecialActivityCollectionSource>.GetSource(activityId);
                    if (activityData == null)
                    {
                        break;
                    }
                    setDescriptionMaterial("icon_christmas", string.Format(TranslationHelper.Translate("Msg_ZTHDTZWB"), activityData.Name), true);
                }
                catch (Exception)
                {
                    break;
                }
                // The same ID is looked up again to choose the icon. A parsed ID of 0 would make
                // setThemeActivityIcon fall back to the player's first current activity.
                setThemeActivityIcon(activityId);
                break;
            case RedirectionType.GuildPointBattle:
                // The ID is shown as the description text, and there is no go button.
                setDescriptionMaterial("system_guild", redirection.ID,false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Blanks the row: hides the location, source and lock panels, clears place and lock texts,
    /// hides and re-enables BtnGo, and hides txtGetted. It does not touch MaterialIcon, txtMaterial
    /// or the FromObj labels; every branch that shows FromObj writes TxtFrom itself.
    /// </summary>
    public void Reset()
    {
        // Zero scale hides the detail button while its GameObject stays active.
        BtnDetail.transform.localScale = Vector3.zero;
        UnityHelper.SetGOActive(BtnGo, false);
        // Needed because the completed-copy paths disable the button.
        BtnGo.SetButtonEnable(true, true);
        NGUITools.SetActive(PlaceObj, false);
        NGUITools.SetActive(FromObj, false);
        NGUITools.SetActive(LockObj, false);
        NGUITools.SetActive(LockBg, false);
        PlaceBattle.text = "";
        PlaceZone.text = "";
        PlaceTown.text = "";
        PlaceType.text = "";
        LockedTxt.text = "";

        if (txtDescription != null)
        {
            txtDescription.text = "";
        }

        if (txtGetted != null)
        {
            UnityHelper.SetGOActive(txtGetted, false);
        }
    }

    /// <summary>
    /// Unlike the other helpers, this shows PlaceObj even when the campaign is missing, filling
    /// "???" for battle and zone. The go button is never shown for campaigns. The ID parse is
    /// unguarded.
    /// </summary>
    private void renewCampaignData(string ID)
    {
        NGUITools.SetActive(PlaceObj, true);
        var info = SourceCache<CampaignSource>.GetSource(Int32.Parse(ID));
        PlaceBattle.text = info == null ? "???" : info.Name;
        PlaceZone.text = info == null ? "???" : info.ZoneName;
    }
    
    /// <summary>
    /// Returns with nothing shown when the land source is missing. Otherwise it fills the location
    /// panel, then locks the row unless the land is both active and challengeable according to
    /// DungeonsHelper.
    /// </summary>
    private void renewDungeonData(string ID)
    {
        var sLand = SourceCache<SecretLandSource>.GetSource(Int32.Parse(ID));
        if(sLand == null)
            return;
        NGUITools.SetActive(PlaceObj, true);
        UIHelper.SetIcon(MaterialIcon, "channel_dungeon", "channel_copy");
        PlaceBattle.text = sLand.Name;
        PlaceZone.text = DungeonsHelper.GetZoneNameBySecretLand(sLand);
        PlaceTown.text = sLand.TownName;
        PlaceType.text = sLand.Type == Destiny.Game.SecretLandType.Activity ? "（" + TranslationHelper.Translate("Msg_XSn") + "）" : "";
        
        // The history is fetched with Guid.Empty as the second argument. A SecretLand is built
        // from the source because the active and challenge checks take that type.
        var his = DungeonsHelper.GetHistory(sLand.SecretLandID, System.Guid.Empty);
        var newActiveSecretLand = new SecretLand(sLand);
        var isActive = DungeonsHelper.IsSecretLandActive(newActiveSecretLand);
        var canChallenge = DungeonsHelper.EnableChallengeSecretLand(newActiveSecretLand, his);
        // Reasons are chosen in priority order. Activity lands get a generic text and the detail
        // button. Other lands use, in turn, a required land, a required completed quest, a
        // required accepted quest, then a generic text. Example: RequireSecretLandID 0 and
        // RequireQuestID 5 names quest 5.
        if (!isActive || !canChallenge)
        {
            NGUITools.SetActive(LockObj, true);
            NGUITools.SetActive(LockBg, false);
            PlaceBattle.text = "";
            if (sLand.Type == Destiny.Game.SecretLandType.Activity)
            {
                LockedTxt.text = Color.FromRGB(0x53270f) + TranslationHelper.Translate("Msg_WDDKQTJ") + Color.White;
                // Restoring the scale reveals the detail button, and OnDetailClick then shows the
                // requirement tip for this land.
                BtnDetail.transform.localScale = Vector3.one;
            }
            else
            {
                if (sLand.RequireSecretLandID > 0)
                {
                    var lastLand = SourceCache<SecretLandSource>.GetSource(sLand.RequireSecretLandID);
                    LockedTxt.text = String.Format(Color.FromRGB(0x53270f) + TranslationHelper.Translate("Msg_WCDXC") + "“{0}”" + TranslationHelper.Translate("Msg_JSn") + Color.White, lastLand.Name);
                }
                else if (sLand.RequireQuestID > 0)
                {
                    var re = SourceCache<QuestSource>.GetSource(sLand.RequireQuestID);
                    LockedTxt.text = String.Format(Color.FromRGB(0x53270f) + TranslationHelper.Translate("Msg_WCRW") + "“{0}”" + TranslationHelper.Translate("Msg_JSn") + Color.White, re.Name);
                }
                else if (sLand.RequireAcceptQuest > 0)
                {
                    var re = SourceCache<QuestSource>.GetSource(sLand.RequireAcceptQuest);
                    LockedTxt.text = String.Format(Color.FromRGB(0x53270f) + TranslationHelper.Translate("Msg_JSRW") + "“{0}”" + TranslationHelper.Translate("Msg_JSn") + Color.White, re.Name);
                }
                else 
                {
                    LockedTxt.text = Color.FromRGB(0x53270f) + TranslationHelper.Translate("Msg_TGQZDXCJS") + Color.White;
                }                
            }            
        }
        else
        {
            // The go button appears only when the land is active and can be challenged.
            UnityHelper.SetGOActive(BtnGo, true);
        }
    }
    
    /// <summary>
    /// Same lock and treasure logic as the CopyTreasure case in SetData, but it also fills the
    /// location panel with zone and chapter. Missing copies return with nothing shown, and the ID
    /// parse is unguarded.
    /// </summary>
    private void renewCopyData(string ID)
    {
        var copy = SourceCache<CopySource>.GetSource(Int32.Parse(ID));
        if(copy == null)
            return;
        UIHelper.SetIcon(MaterialIcon, "channel_copy", "channel_copy");
        NGUITools.SetActive(PlaceObj, true);
        PlaceBattle.text = copy.Name;
        PlaceZone.text = CopyUIHelper.GetZoneNameByCopy(copy);
        PlaceTown.text =  CopyUIHelper.GetChapterNameByCopy(copy);

        var unlock = CopyUIHelper.IsCopyUnlocked(copy.CopyID);
        if (!unlock)
        {
            NGUITools.SetActive(LockObj, true);
            NGUITools.SetActive(LockBg, false);
            PlaceBattle.text = "";
            LockedTxt.text = Color.FromRGB(0x53270f) + TranslationHelper.Translate("Msg_TGQZFBJS") + Color.White;
        }
        else
        {
            if (copy.CopyLevel > 1)
            {
                var status = CopyHelper.GetCopyTreasureStatus(copy);
                if (status == CopyTreasureStatus.Complete)
                {
                    UnityHelper.SetGOActive(BtnGo, true);
                    BtnGo.SetButtonEnable(false, true);
                    PlaceBattle.text = copy.Name +TranslationHelper.Translate("Msg_YTG");
                    return;
                }
            }
            UnityHelper.SetGOActive(BtnGo, true);
        }
    }
    
    /// <summary>
    /// Reads redirection.ID, which SetData passes in as ID, so both hold the same string. An empty
    /// ID shows a generic description with the button, a non-numeric ID becomes the description
    /// text, and a missing source shows nothing.
    /// </summary>
    private void renewMijingData(string ID)
    {
        if (string.IsNullOrEmpty(ID))
        {
            Destiny.Game.UIHelper.SetIcon(this.MaterialIcon, "system_mijing", "system_mijing");
            // This path writes txtDescription only when it is assigned, as elsewhere.
            if (txtDescription != null)
                txtDescription.text = string.Format("[644127]{0}[-]", TranslationHelper.Translate("Msg_MJJKSKYJLFC"));
            UnityHelper.SetGOActive(BtnGo, true);
            return;
        }
        int id = 0;
        try
        {
            id = Int32.Parse(redirection.ID);
        }
        catch (Exception)
        {
            setDescriptionMaterial("system_mijing", redirection.ID, true);
            return;
        }
        var mijingInfo = SourceCache<MiJingSource>.GetSource(id);
        if (mijingInfo == null)
        {
            return;
        }
        UIHelper.SetIcon(MaterialIcon, "system_mijing", "system_mijing");
        NGUITools.SetActive(PlaceObj, true);
        PlaceZone.text = mijingInfo.Name;
        
        // Guild-boss mode gets a fixed label. Other modes pick one label when MemberNumber is 1 or
        // less and another label when it is larger.
        if (mijingInfo.Mode == MiJingMode.GuildBoss)
        {
            PlaceTown.text = TranslationHelper.Translate("Msg_GHMJ");
        }
        else
        {
            PlaceTown.text = mijingInfo.MemberNumber <= 1 ? Color.FromRGB(0x644127) + TranslationHelper.Translate("Msg_DRMJn") + Color.White : Color.FromRGB(0x644127) + TranslationHelper.Translate("Msg_DRMJ") + Color.White;
        }

        // For guild-boss and multiple modes, openness is decided only by whether the player's
        // display list has an entry for this id. The slot list is not consulted, and the method
        // returns afterwards.
        var mijingDisplay =
            LocalCache.Gamer.MiJingDisplayList.Find(t => t.MiJingID == mijingInfo.MiJingID);
        if (mijingInfo.Mode == MiJingMode.GuildBoss || mijingInfo.Mode == MiJingMode.Multiple)
        {
            if (mijingDisplay != null)
            {
                PlaceBattle.text = TranslationHelper.Translate("Msg_YKQ");
                UnityHelper.SetGOActive(BtnGo, true);
            }
            else
            {
                NGUITools.SetActive(LockObj, true);
                NGUITools.SetActive(LockBg, false);
                PlaceBattle.text = "";
                LockedTxt.text = TranslationHelper.Translate("GameExceptionType_MiJingNotOpen");
                UnityHelper.SetGOActive(BtnGo, false);
            }

            return;
        }
        
        // For other modes, slots are filtered to those whose activity matches this id. An Open or
        // ReOpen slot is preferred, then the first match; with no match the row is locked.
        var list =
            LocalCache.Gamer.MiJingData.SlotList.Where(
                t => t.MiJingActivity != null && mijingInfo.MiJingID == t.MiJingActivity.MiJingID).ToList();
        var openedMijingSlot = list.Find(t => t.Status == MiJingDoorInfoStatus.Open || t.Status == MiJingDoorInfoStatus.ReOpen);//是否存在已开启的这个密境
        
        if (openedMijingSlot == null)
        {
            openedMijingSlot = list.FirstOrDefault();
        }
               
        if (openedMijingSlot == null)
        {
            NGUITools.SetActive(LockObj, true);
            NGUITools.SetActive(LockBg, false);
            PlaceBattle.text = "";
            LockedTxt.text = Color.FromRGB(0x53270f) + TranslationHelper.Translate("Msg_WDDKQTJ");
            return;
        }
        
        // The level check runs before the status check. Example: RequireLevel 30 and player level
        // 25 lock the row with 30 placed between the two translated texts.
        if (openedMijingSlot.RequireLevel > LocalCache.Gamer.Level)
        {
            NGUITools.SetActive(LockObj, true);
            NGUITools.SetActive(LockBg, false);
            PlaceBattle.text = "";
            LockedTxt.text = Color.FromRGB(0x53270f) + TranslationHelper.Translate("Msg_LTDJ") + Color.White + openedMijingSlot.RequireLevel + TranslationHelper.Translate("Msg_KQMJ");
            
            return;
        }
        
        // A slot that passes the level check is shown according to its status. Only Open (with no
        // time remaining) and ReOpen show the go button.
        switch (openedMijingSlot.Status)
        {
            case MiJingDoorInfoStatus.None:
                NGUITools.SetActive(LockObj, true);
                NGUITools.SetActive(LockBg, false);
                PlaceBattle.text = "";
                LockedTxt.text = TranslationHelper.Translate("Msg_CW");
                break;
            case MiJingDoorInfoStatus.Broken:
                NGUITools.SetActive(LockObj, true);
                NGUITools.SetActive(LockBg, false);
                PlaceBattle.text = "";
                LockedTxt.text = TranslationHelper.Translate("Msg_PSDMJ");
                break;
            case MiJingDoorInfoStatus.Open:
                // A remaining time above zero locks the row and shows StartTime as HH:mm. Zero or
                // less shows the slot as open with the go button.
                var remainTime =
                    TimeHelper.GetRemainTime(openedMijingSlot.StartTime);
                var isExpired = remainTime > 0;
                if(!isExpired)
                {
                    PlaceBattle.text = Color.FromRGB(0x644127) + TranslationHelper.Translate("Msg_YKQ") + Color.White;
                    UnityHelper.SetGOActive(BtnGo, true);
                }
                else
                {
                    NGUITools.SetActive(LockObj, true);
                    NGUITools.SetActive(LockBg, false);
                    LockedTxt.text = openedMijingSlot.StartTime.ToString("HH:mm");
                }
                break;
            case MiJingDoorInfoStatus.ReOpen:
                PlaceBattle.text = Color.FromRGB(0x644127) + TranslationHelper.Translate("Msg_YKQ") + Color.White;
                UnityHelper.SetGOActive(BtnGo, true);
                break;
            case MiJingDoorInfoStatus.Close:
            NGUITools.SetActive(LockObj, true);
            NGUITools.SetActive(LockBg, false);
                LockedTxt.text = TranslationHelper.Translate("Msg_KJDMJ") + Color.White;
                break;
        }
    }
    
    /// <summary>
    /// Shared by most fixed-source rows. It shows the source panel with the given text, sets the
    /// icon with "channel_copy" as the second SetIcon argument, and always shows the go button.
    /// </summary>
    private void renewFromContent(string from, string icon)
    {
        NGUITools.SetActive(FromObj, true);
        TxtFrom.text = from;
        
        UIHelper.SetIcon(MaterialIcon, icon, "channel_copy");
        UnityHelper.SetGOActive(BtnGo, true);
    }
    
    /// <summary>
    /// A shop counts as unlocked when UnlockQuestID is 0 or the quest is held or rewarded. Unlocked
    /// shops show their description with the go button. Locked ones fill the location panel and
    /// name the unlock quest's ZoneName in the lock text.
    /// </summary>
    private void renewReputationShop(int shopID)
    {
        var shopInfo = SourceCache<ShopSource>.GetSource(shopID);
        if(shopInfo == null)
            return;
        Destiny.Game.UIHelper.SetIcon(MaterialIcon, "channel_prestige", "channel_prestige");
        bool isUnlock = shopInfo.UnlockQuestID == 0 || (QuestHelper.HasQuest(shopInfo.UnlockQuestID) || QuestHelper.HasRewardedQuest(shopInfo.UnlockQuestID));
        if (isUnlock)
        {
            NGUITools.SetActive(FromObj, true);
            TxtFrom.text = shopInfo.Description;
            UnityHelper.SetGOActive(BtnGo, true);
       }
        else
        {
            NGUITools.SetActive(PlaceObj, true);
            PlaceZone.text = shopInfo.Name;
            PlaceTown.text = shopInfo.Description;
            NGUITools.SetActive(LockObj, true);
            NGUITools.SetActive(LockBg, false);
            PlaceBattle.text = "";
            var source = SourceCache<QuestSource>.GetSource(shopInfo.UnlockQuestID);
            LockedTxt.text = String.Format(Color.FromRGB(0x53270f) + TranslationHelper.Translate("Msg_YYHZWC") + "“{0}”" + TranslationHelper.Translate("DramaQuest") + TranslationHelper.Translate("Msg_JSn"), source.ZoneName);
        }
    }
    
    /// <summary>
    /// Checks the id parameter but parses redirection.ID, which holds the same string. Active
    /// reputations show their name with the go button. Inactive ones lock the row: a non-zero
    /// DisplayCampaignID takes priority over CrownUnlockLevel, and if both are 0 the lock text
    /// stays empty from Reset.
    /// </summary>
    private void renewPrestige(string id)
    {
        if(string.IsNullOrEmpty(id))
            return;
        var idInt = Int32.Parse(redirection.ID);
        var rep = SourceCache<ReputationSource>.GetSource(idInt);
        if(rep == null)
            return;
        var isUnlock = ReputationUIHelper.IsReputationActive(idInt);
        if (isUnlock)
        {
            NGUITools.SetActive(FromObj, true);
            TxtFrom.text = rep.Name;
            Destiny.Game.UIHelper.SetIcon(MaterialIcon, "channel_prestige", "channel_prestige");
            UnityHelper.SetGOActive(BtnGo, true);
        }
        else
        {
            NGUITools.SetActive(PlaceObj, true);
            PlaceZone.text = rep.Name;
            PlaceTown.text = "";
            NGUITools.SetActive(LockObj, true);
            NGUITools.SetActive(LockBg, false);
            PlaceBattle.text = "";
            if (rep.DisplayCampaignID != 0)
            {
                var campaign = SourceCache<CampaignSource>.GetSource(rep.DisplayCampaignID);
                // A missing campaign falls back to a translated placeholder in place of the zone
                // name.
                string zonename = campaign == null ? Color.FromRGB(0x53270f) + TranslationHelper.Translate("Msg_QYM") + Color.White : campaign.ZoneName;
                LockedTxt.text = String.Format(Color.FromRGB(0x53270f) + TranslationHelper.Translate("Msg_DD") + "{0}" + TranslationHelper.Translate("Msg_DQHJS") + Color.White, zonename);
            }
            else if (rep.CrownUnlockLevel != 0)
            {
                LockedTxt.text = String.Format(Color.FromRGB(0x53270f) + TranslationHelper.Translate("Msg_LTDDDJ") + "{0}" + TranslationHelper.Translate("Msg_JSn") + Color.White, rep.CrownUnlockLevel);
            }
        }
    }

    /// <summary>
    /// The go button stays hidden in both branches. An owned pet just shows its title and name. A
    /// pet that is not owned also activates LockObj through UnityHelper without touching LockBg, so
    /// IsLocked becomes true. A missing pet source shows nothing.
    /// </summary>
    private void renewGod(string id)
    {
        if(string.IsNullOrEmpty(id))
            return;
        var idInt = Int32.Parse(redirection.ID);
        //如果拥有该眷灵
        var pet = PetHelper.GetPet(LocalCache.Gamer, idInt);
        if (pet != null)
        {
            NGUITools.SetActive(FromObj, true);
            txtFromPrefix.text = TranslationHelper.Translate("Msg_JSn");
            TxtFrom.text = pet.Data.PetTitle + pet.Data.Name;
            Destiny.Game.UIHelper.SetIcon(MaterialIcon, "channel_gainGod", "channel_gainGod");
            UnityHelper.SetGOActive(BtnGo, false);
        }
        else
        {
            //如果没有该眷灵
            var rep = SourceCache<PetSource>.GetSource(idInt);
            if(rep == null)
                return;
            NGUITools.SetActive(FromObj, true);
            txtFromPrefix.text = TranslationHelper.Translate("Msg_JSn");
            TxtFrom.text = rep.PetTitle + rep.Name;
            Destiny.Game.UIHelper.SetIcon(MaterialIcon, "channel_gainGod", "channel_gainGod");
            UnityHelper.SetGOActive(LockObj, true);
            UnityHelper.SetGOActive(BtnGo, false);            
        }
    }

    /// <summary>
    /// sourceID is shown as the source text without any lookup. This helper never shows the go
    /// button. Types other than the three cases leave FromObj visible with whatever TxtFrom already
    /// holds.
    /// </summary>
    private void renewPrestigeContent(RedirectionType type, string sourceID)
    {
        NGUITools.SetActive(FromObj, true);

        switch (type)
        { 
            //剧情任务
            case RedirectionType.DramaQuest:
                TxtFrom.text = sourceID;
                txtFromPrefix.text = TranslationHelper.Translate("Msg_WC");
                txtFromPostFix.text = TranslationHelper.Translate("DramaQuest");
                MaterialIcon.spriteName = "channel_main_quest";
                break;
            //主线分支任务
            case RedirectionType.DramaBranchQuest:
                TxtFrom.text = sourceID;
                txtFromPrefix.text = TranslationHelper.Translate("Msg_WC");
                txtFromPostFix.text = TranslationHelper.Translate("DramaBranchQuest");
                MaterialIcon.spriteName = "channel_main_quest";
                break;
            // 声望NPC任务
            case RedirectionType.ReputatioinNPC:
                txtFromPrefix.text = TranslationHelper.Translate("Msg_TGn");
                MaterialIcon.spriteName = "channel_reputationNPC";
                TxtFrom.text = sourceID;
                txtFromPostFix.text = TranslationHelper.Translate("Msg_HD");
                break;
            default:
                break;
        }
    }
    
    /// <summary>
    /// A sourceID of 0 is replaced by CollectionHelper.Get over the player's current activity
    /// collection list. If no activity source is found, the method returns and the sprite set
    /// earlier stays.
    /// </summary>
    private void setThemeActivityIcon(int sourceID = 0)
    {
        if (sourceID == 0)
        {
            sourceID = CollectionHelper.Get(LocalCache.Gamer.CurrentSpecialActivityCollectionIDList, 0);
        }
        
        var activity = SourceCache<SpecialActivityCollectionSource>.GetSource(sourceID);
        if(activity == null)
            return;
        string atlasName = "ActivityIcon";
        // The ActivityIcon atlas is loaded from the asset bundle only when the current atlas
        // differs by name, so repeated calls do not reload it.
        if (MaterialIcon.atlas == null || MaterialIcon.atlas.name != atlasName)
        {
            var go = AssetBundleLoader.getInstance().GetLoadGameObject("Icons/" + atlasName, typeof(GameObject)) as GameObject;
            UIAtlas uia = go.GetComponent<UIAtlas>();
            MaterialIcon.atlas = uia;
        }
        //寻找特殊活动图标
        if (MaterialIcon.atlas.GetSprite(activity.Icon) != null)
        {
            MaterialIcon.spriteName = activity.Icon;
        }
        else
        {
            MaterialIcon.spriteName = "icon_activity_01";//默认
        }
    }

    /// <summary>
    /// Sets the sprite by name on whatever atlas MaterialIcon currently uses. Text that already
    /// contains "[-]" is treated as marked up; otherwise "Win" becomes "[644127]Win[-]". Button
    /// visibility is always set, and the default of false hides it.
    /// </summary>
    private void setDescriptionMaterial(string icon, string desc, bool showBtn = false)
    {
        MaterialIcon.spriteName = icon;
        if (txtDescription != null)
        {
            if (desc.IndexOf("[-]") != -1)
            {
                txtDescription.text = desc;
            }
            else
            {
                txtDescription.text = string.Format("[644127]{0}[-]", desc);
            }
        }
        UnityHelper.SetGOActive(BtnGo, showBtn);
    }

    /// <summary>
    /// Forwards the redirection held at click time, so the row reports whatever SetData last
    /// received.
    /// </summary>
    private void OnGoClick(GameObject go)
    {
        if (OnGotoAction != null)
        {
            OnGotoAction(redirection);
        }
    }
    
    /// <summary>
    /// Acts only for Dungeons rows, the only rows where BtnDetail is scaled up. It reparses the ID,
    /// builds the requirement text from the land source and shows a tip anchored to the clicked
    /// object.
    /// </summary>
    private void OnDetailClick(GameObject go)
    {
        if(redirection.Type != RedirectionType.Dungeons)
            return;
        var sLand = SourceCache<SecretLandSource>.GetSource(Int32.Parse(redirection.ID));
        var text = DungeonsHelper.GetRequireText(sLand);
        Tip.ShowNormalTip(Color.FromRGB(0x5f331b) + TranslationHelper.Translate("Msg_JSXQ") + Color.White, text, go, TipPosition.LeftAbreast);
    }

    /// <summary>
    /// Call after SetData, because SetData's Reset hides txtGetted again. A fragment count above
    /// zero hides the go button and shows txtGetted; zero or less leaves the row unchanged.
    /// </summary>
    public void SetStone(int stoneID)
    {
        var fragments = PetHelper.GetStoneFragmentNum(LocalCache.Gamer, stoneID);
        if (fragments > 0)
        {
            UnityHelper.SetGOActive(BtnGo, false);
            if (txtGetted != null)
            {
                UnityHelper.SetGOActive(txtGetted, true);
            }
        }
    }

    /// <summary>
    /// True only when LockObj is assigned and itself active. activeSelf ignores the parents' state,
    /// and the not-owned path of renewGod also counts as locked.
    /// </summary>
    public bool IsLocked
    {
        get
        {
            return LockObj != null && LockObj.activeSelf;
        }
    }
}
