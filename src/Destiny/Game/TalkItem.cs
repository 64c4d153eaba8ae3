/*
 * Places and fills one speech bubble. For position type 0, the arrow is put under the speaker's
 * screen position and the bubble follows it vertically. Other position types use fixed vertical
 * slots and a fixed arrow position and orientation. It then sets the portrait, the name (or a
 * masked name) and the name colour, clears the text and activates itself.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    public class TalkItem : MonoBehaviour
    {
        /// <summary>
        /// Arrow local y values: arrowDown puts it at the bottom edge, and arrowUp at the top edge
        /// when flipped.
        /// </summary>
        private const float arrowDown = -197.7f;
        private const float arrowUp = -4.13f;

        public UILabel lblContent;
        public UILabel lblName;
        public UITexture textureImg;
        public Transform Arrow;

        public void SetData(MobController mob, Vector3 uiVec, string pContent, Texture texture, bool hideName, int positionType, int mobid, int nameColor)
        {
            string mobName = string.Empty;
            if (mob != null)
            {
                // A live unit supplies its own name; otherwise the name comes from the MobSource
                // entry for mobid.
                mobName = mob.MobModel.Data.Name;
            }
            else
            {
                mobName = SourceCache<MobSource>.GetSource(mobid).Name;
            }
            if (positionType == 0)
            {
                Vector3 arrowvec = uiVec;
                arrowvec.z = 0;
                Arrow.transform.position = arrowvec;
                Vector3 vvv = Arrow.transform.localPosition;
                // The arrow keeps the unit's x only within -180 to 115 local units and always sits
                // at the bottom, unflipped.
                vvv.x = Mathf.Clamp(vvv.x,-180, 115);
                vvv.y = arrowDown;
                Arrow.transform.localPosition = vvv;
                var vvs = Arrow.transform.localScale;
                vvs.y = 1;
                Arrow.transform.localScale = vvs;

                //更新框的坐标
                uiVec.x = transform.position.x;
                uiVec.z = 0;
                uiVec.y = Mathf.Clamp(uiVec.y, -376, 318);
                transform.position = uiVec;
            }
            else
            {
                //视频和模拟器的大小不等，以下值偏移会立马大翻转
                if (positionType <= 4)
                {
                    var a = new Vector3(115f, arrowUp, 0);
                    Arrow.transform.localPosition = a;
                    var v = Arrow.transform.localScale;
                    v.y = -1;
                    Arrow.transform.localScale = v;
                }
                else
                {
                    var a = new Vector3(115f, arrowDown, 0);
                    Arrow.transform.localPosition = a;
                    var v = Arrow.transform.localScale;
                    v.y = 1;
                    Arrow.transform.localScale = v;
                }

                var vv = transform.localPosition;
                // Two position types share each row: types 1 and 2 give 318, 3 and 4 give 144.5,
                // and 5 gives 318 - 2 × 173.5 = -29.
                vv.y = 318.0f - (int)((positionType - 1) / 2) * 173.5f;
                transform.localPosition = vv;
            }
            textureImg.mainTexture = texture;
            if (!hideName)
            {
                lblName.text = mobName;
            }
            else
            {
                lblName.text = "？？？？";
            }
            // Values other than 0, 1 or 2 leave the label's previous colour.
            switch (nameColor)
            {
                case 0: lblName.color = BattleConfig.HeroColor; break;
                case 1: lblName.color = BattleConfig.EnenmyColor; break;
                case 2: lblName.color = BattleConfig.NeutralColor; break;
            }
            // Cleared so the typewriter effect fills it from empty.
            lblContent.text = string.Empty;
            gameObject.SetActive(true);
        }

    }
}
