/*
 * Displays one row of a battle history list, filling avatar, level, name, win or lose icon and
 * time from either an ArenaChallengeHistory or a GuildPointBattleRecord passed to SetData. Both
 * record kinds put their replay Guid in battleReplayID, which the share and replay handlers read.
 * A guild record is also kept in gpResultData with bGuildPoint set. Replaying it then writes both
 * guilds' display data and the reputation into LocalCache.Gamer.GuildPointReplayResult before
 * BattleMessageControl is asked to load the replay. Until SetData runs, battleReplayID is
 * Guid.Empty and both handlers return without acting.
 */
using UnityEngine;
using System;
using Destiny.Game;
using Destiny.Framework;

/// <summary>
/// 竞技场战场回放记录单元
/// </summary>
public class ArenaBattleFieldItem : LoopItem
{
    /// <summary>是否胜利标</summary>
    public UISprite SpriteResult;
    /// <summary>头像显示Icon</summary>
    public GamerAvatarIcon SpriteHead;
    /// <summary>等级显示Label</summary>
    public UILabel TxtLevel;
    /// <summary>玩家名字</summary>
    public UILabel TxtName;
    /// <summary>挑战时间</summary>
    public UILabel TxtChallengeTime;
    /// <summary>分享按钮</summary>
    public ButtonBase btnShare;
    /// <summary>回放按钮</summary>
    public ButtonBase btnReplay;
    /// <summary>回放唯一ID</summary>
    [HideInInspector]
    public Guid battleReplayID;
    /// <summary>分享回调方法</summary>
    public Action<Guid> shareCall;

    /// <summary>
    /// Set only for guild records and read only by OnReplayClick when bGuildPoint is true.
    /// </summary>
    private GuildPointBattleRecord gpResultData;
    private bool bGuildPoint;

    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
        UIEventListener.Get(btnShare.gameObject).onClick = OnShareClick;
        UIEventListener.Get(btnReplay.gameObject).onClick = OnReplayClick;
    }

    /// <summary>
    /// 外部传递数据初始化
    /// </summary>
    /// <param name="obj"></param>
    public override void SetData(object obj)
    {
        if (obj == null) return;
        // Cleared on every call so that an earlier guild record does not send a later arena record
        // down the guild replay path; gpResultData is not cleared, but it is only read while this
        // flag is true.
        bGuildPoint = false;
        if (obj is ArenaChallengeHistory)
            SetArenaChallengeHistoryData(obj as ArenaChallengeHistory);
        if (obj is GuildPointBattleRecord)
            SetGuildPointBattleRecordData(obj as GuildPointBattleRecord);
    }

    /// <summary>
    /// 是否显示分享按钮
    /// </summary>
    /// <param name="show"></param>
    public void SetShareBtnState(bool show)
    {
        UnityHelper.SetGOActive(btnShare, show);
    }

    /// <summary>
    /// 设置超神物语数据
    /// </summary>
    /// <param name="data"></param>
    private void SetArenaChallengeHistoryData(ArenaChallengeHistory data)
    {

        if (data == null) return;
        TxtName.text = data.Name;
        TxtLevel.text = "" + TranslationHelper.Translate("Msg_DJ") + " " + data.Level + "";
        // Avatar is stored as a string and parsed here; a non-numeric value makes int.Parse throw,
        // leaving the result sprite, time and replay ID from the previous record.
        SpriteHead.SetNormal(int.Parse(data.Avatar), data.VIPLevel, data.AvatarAura);
        SpriteResult.spriteName = data.HasWin ? "icon_win" : "icon_lose";
        TxtChallengeTime.text = DateTimeHelper.ToDisplay(data.Date);
        battleReplayID = data.BattleReplayID;
    }

    /// <summary>
    /// 设置工会大作战数据
    /// </summary>
    /// <param name="data"></param>
    private void SetGuildPointBattleRecordData(GuildPointBattleRecord data)
    {
        if (data == null) return;
        bGuildPoint = true;
        gpResultData = data;
        TxtName.text = data.Name;
        TxtLevel.text = "" + TranslationHelper.Translate("Msg_DJ") + " " + data.Level + "";
        // Guild records pass 0 where the arena path passes data.VIPLevel.
        SpriteHead.SetNormal(int.Parse(data.Avatar), 0, data.AvatarAura);
        SpriteResult.spriteName = data.HasWin ? "icon_win" : "icon_lose";
        TxtChallengeTime.text = DateTimeHelper.ToDisplay(data.Date);
        battleReplayID = data.BattleReplayID;
    }

    //分享按钮点击回调
    private void OnShareClick(GameObject go)
    {
        // An empty Guid means no record with a replay has been set, so nothing is shared.
        if (battleReplayID == Guid.Empty) return;
        // The owner-supplied callback runs only after the user accepts the confirmation dialog,
        // and receives the replay ID held at that moment.
        if (shareCall != null)
            Confirm.Show(TextLocation.GetText("T0072"), TextLocation.GetText("T0073"), () => { shareCall(battleReplayID); }, null, string.Empty, string.Empty);
    }

    //回放按钮点击回调
    private void OnReplayClick(GameObject go)
    {
        if (battleReplayID == Guid.Empty) return;
        // For guild records, the replay result reads both guilds' details from the shared cache,
        // so they are written before the load request is sent.
        if (bGuildPoint && gpResultData != null)
        {
            GuildPointGuildDisplay target = new GuildPointGuildDisplay();
            target.Icon = gpResultData.TargetGuildIcon;
            target.GuildName = gpResultData.TargetGuildName;
            target.GuildLevel = gpResultData.TargetGuildLevel;
            target.Reputation = gpResultData.TargetRep;

            GuildPointGuildDisplay self = new GuildPointGuildDisplay();
            self.Icon = gpResultData.SelfGuildIcon;
            self.GuildName = gpResultData.SelfGuildName;
            self.GuildLevel = gpResultData.SelfGuildLevel;
            self.Reputation = gpResultData.SelfRep;

            LocalCache.Gamer.GuildPointReplayResult.target = target;
            LocalCache.Gamer.GuildPointReplayResult.self = self;
            LocalCache.Gamer.GuildPointReplayResult.rep = gpResultData.Reputation;
        }
        // Arena and guild replays both end in the same load request keyed by the replay Guid.
        BattleMessageControl battleMessageControl = BattleMessageControl.GetInstance();
        battleMessageControl.SendLoadReplay(battleReplayID);
    }

}
