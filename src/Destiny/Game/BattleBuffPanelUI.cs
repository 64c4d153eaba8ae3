/*
 * Shows the battle scene buff panel and puts the game into Story state while it is open. SetData
 * records in BattleSceneBuffPanelShow whether it opened from Normal state (2) or another state
 * (1), and fills the icon, title and description, using Brief when BriefText is empty. On close,
 * value 1 keeps Story state, any other value asks StoryManager to finish the story, and both clear
 * the flag and destroy the panel.
 */
using Destiny.Core;
using System;
using UnityEngine;

namespace Destiny.Game
{
    public class BattleBuffPanelUI : EffectAnimator
    {
        public UISprite SpriteIcon;
        public UILabel LblTitle;
        public UILabel LblDesc;

        public void SetData()
        {
            // The flag must be read before the state is overwritten on the next line.
            if (GameControl.Instance.state == GameState.Normal)
            {
                BattleCache.GetInstance().BattleSceneBuffPanelShow = 2;
            }
            else
            {
                BattleCache.GetInstance().BattleSceneBuffPanelShow = 1;
            }
            GameControl.Instance.state = GameState.Story;
            UIHelper.SetIcon(SpriteIcon, BattleCache.GetInstance().BattleSceneBuff.Icon);
            LblTitle.text = BattleCache.GetInstance().BattleSceneBuff.Name;
            string desc = BattleCache.GetInstance().BattleSceneBuff.BriefText;
            if (string.IsNullOrEmpty(desc))
            {
                desc = BattleCache.GetInstance().BattleSceneBuff.Brief;
            }
            LblDesc.text = desc;
        }

        public override void OnCloseFinished()
        {
            if (BattleCache.GetInstance().BattleSceneBuffPanelShow == 1)//地图开始后出现
            {
                BattleCache.GetInstance().BattleSceneBuffPanelShow = 0;
                GameControl.Instance.state = GameState.Story;
            }
            else//地图结束时出现
            {
                BattleCache.GetInstance().BattleSceneBuffPanelShow = 0;
                StoryManager.Instance.TryFinishStory();
            }
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
