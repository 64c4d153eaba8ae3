/*
 * Shows a text banner UI at (0, 350, 0), with the step's second value passed as k (default 1),
 * then finishes the step.
 */
using UnityEngine;
using Destiny.Framework;

namespace Destiny.Game
{
	internal class Global_UIInfo
	{
        private const string StrBossFormat = "{Boss}";

		public static void Do(StoryControl story)
		{
            var list = story.curStep.ListData;
            var text = LinqHelper.GetString(list, 0, string.Empty);
			// A '{Boss}' placeholder is replaced with the name of the first Boss-type entry in the
			// current battle's spawn list, falling back to the default name if there is none.
			if(text.Contains(StrBossFormat))
			{
                var mobName = "魔物";
                var monsterLst = BattleCache.GetInstance().CurrentBattleSource.MonsterSpawnList;
                var mobCount = monsterLst.Count;
                for (var i = 0; i < mobCount; ++i)
                {
                    if(monsterLst[i].EliteType == EliteType.Boss)
                    {
                        var mob = Destiny.Framework.SourceCache<MobSource>.GetSource(monsterLst[i].MobID);
                        mobName = mob.Name;
                        break;
                    }
                }
                text = text.Replace(StrBossFormat, mobName);
			}
            var k = LinqHelper.GetFloat(list, 1, 1f);
            var uiInfo = BattleUIFactory.CreateBattleUI(BattleUIEnum.UIInfo, new Vector3(0, 350, 0));
            // If the UI is not created, no text is set, but the step still finishes.
            if (uiInfo != null)
            {
                var controller = uiInfo.GetComponent<BattleUIInfo>();
                controller.SetData(text, k);
            }

			story.StepFinish(story.curIndex);
		}
	}
}
