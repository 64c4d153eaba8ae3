/*
 * Shows a reputation's name and level, a translated suffix when it is the crown reputation, and an
 * experience bar built from LevelExpData.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class LicencePrestigeItem : MonoBehaviour, IDataFill
{
    public UILabel ReputationNameLabel;
    public UISprite ReputationIconSprite;
    public ProgressBar Bar;

    public void SetData(object obj)
    {
        var data = obj as Reputation;
        if (data == null || data.Data == null) return;
        bool isCrown = (LocalCache.Gamer.ReputationData.CrownReputationID == data.ReputationID);
        ReputationNameLabel.text = string.Format("{0}   Lv.{1}{2}", data.Data.Name, data.Level, (isCrown ? "（" + TranslationHelper.Translate("Msg_DQ") + "）" : string.Empty));
        var levelData = new LevelExpData(data.Level, ExpType.Reputation, data.Exp, data.ReputationID);
        // A negative LevelExp is treated as max level, giving "MAX" and a full bar. Otherwise 30
        // of 120 shows "30/120" at 0.25.
        var max = levelData.LevelExp < 0;
        if (max)
        {
            Bar.SetText("MAX", 1);
        }
        else
            Bar.SetText(levelData.LevelExp + "/" + levelData.LevelExpMax, levelData.LevelExp * 1.0f / levelData.LevelExpMax);

    }
}
