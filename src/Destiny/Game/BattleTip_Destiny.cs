/*
 * Shows a tooltip for one destiny stone. SetData looks up the stone by ID, then the ability it
 * references. It fills the name, the level-dependent description and the cooldown. It sets the
 * type, icon and border sprites, and shows the special marker only for special stones.
 */
using System;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    public class BattleTip_Destiny : MonoBehaviour
    {
        public UILabel lblAbilityName;
        public UILabel lblAbilityDes;
        public UISprite SpriteType;
        public UISprite SpriteGod;
        public UILabel lblCD;

        public UISprite SpriteIcon;
        public UISprite SpriteBorder;

        void Awake()
        {
            lblAbilityName.text = string.Empty;
            lblAbilityDes.text = string.Empty;
            lblCD.text = string.Empty;
        }

        public void SetData(int stoneID, int level)
        {
            StoneSource stone = SourceCache<StoneSource>.GetSource(stoneID);
            int sid = stone.AbilityID;
            // The description comes from the ability, not the stone, so both lookups must succeed.
            AbilitySource ability = SourceCache<AbilitySource>.GetSource(sid);
            lblAbilityDes.text = UIHelper.GetAbilityDescription(ability.Description, level);
            lblAbilityName.text = ability.Name;

            UIHelper.SetIcon(SpriteType, UIHelper.GetDestinyTypeSpriteName(stone.EffectType), "type_tactics");
            // Both sides are cast to int, so the comparison is between the underlying enum values.
            if ((int)stone.Type == (int)StoneType.Special)
            {
                // SetActive is called only when the state actually changes.
                if (!SpriteGod.gameObject.activeSelf)
                {
                    SpriteGod.gameObject.SetActive(true);
                }

            }
            else
            {
                if (SpriteGod.gameObject.activeSelf)
                {
                    SpriteGod.gameObject.SetActive(false);
                }
            }
            UIHelper.SetIcon(SpriteIcon, stone.Icon, string.Empty);
            // The frame number is one above the current ability index: index 0 gives
            // "skillFrame_1".
            UIHelper.SetIcon(SpriteBorder, string.Format("skillFrame_{0}", Destiny2Manager.AbilityIndex + 1), string.Empty);
            lblCD.text = stone.Cooldown.ToString();
        }
    }
}
