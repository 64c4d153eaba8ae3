using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

// One secret realm the gamer has a record in: its name, the best difficulty and score, and the top of its ladder.
public class SecretLandRecordListItem : MonoBehaviour, IDataFill
{
    public UILabel TxtName;
    public UILabel TxtDifficulty;
    public UILabel TxtScore;
    public UILabel TxtTopGamers;
    public GameObject BtnLadder;

    public int MiJingID;
    public Action<int> OnLadderClick;

    void Start()
    {
        if (BtnLadder != null) UIEventListener.Get(BtnLadder).onClick = OnLadderButtonClick;
    }

    public void SetData(object obj)
    {
        MiJingBestRecord record = obj as MiJingBestRecord;
        if (record == null) return;
        MiJingID = record.MiJingID;
        MiJingSource source = SourceCache<MiJingSource>.GetSource(record.MiJingID);
        if (TxtName != null) TxtName.text = source == null ? string.Empty : source.Name;
        if (TxtDifficulty != null) TxtDifficulty.text = UIHelper.GetMiJingDifficultyText(record.DifficultyLevel);
        if (TxtScore != null) TxtScore.text = record.Score.ToString();
    }

    // Lists the names of the ladder's leaders; none when the ladder is unknown.
    public void RenewTopLadder(List<MiJingLadder> topGamerList)
    {
        if (TxtTopGamers == null) return;
        List<string> names = new List<string>();
        if (topGamerList != null)
            topGamerList.ForEach(t => names.Add(t.Display == null ? string.Empty : t.Display.GamerName));
        TxtTopGamers.text = string.Join("\n", names.ToArray());
    }

    private void OnLadderButtonClick(GameObject go)
    {
        if (OnLadderClick != null) OnLadderClick(MiJingID);
    }
}
