/*
 * Places a god unit on each move step. In Multiple battle mode it sits at its gamer's unit
 * position, moved to a fixed x by side. In any other mode it goes to the terrain point under the
 * on-screen god-skill marker.
 */
using UnityEngine;

namespace Destiny.Game
{
    public class GodUnitController : DoNothingController
    {
        private Vector3 godPos;

        void Awake()
        {
            AwakeInit();
        }


        public override void Reset()
        {
            base.Reset();
        }

        protected override void Move()
        {
            Vector3 pos = Vector3.zero;
            if (LocalCache.BattleMode == BattleModeEnum.Multiple)
            {
                // Enemy gods go to x = -5 and friendly ones to x = 5. The y and z come from the
                // matching unit in the enemy or friendly dictionary, looked up by GamerID.
                if (Category == FacadeCategoryEnum.Enemy)
                {
                    pos = UnitContainer.Instance.DictEnemyDestinyUnit[GamerID].transform.position;
                    pos.x = -5f;
                }
                else
                {
                    pos = UnitContainer.Instance.DictDestinyUnit[GamerID].transform.position;
                    pos.x = 5f;
                }
                myTransform.position = pos;
            }
            else if (UIContainer.Instance.TransGodSkill.gameObject.activeSelf && UIContainer.Instance.uiCamera != null)
            {
                // Projects the UI marker to screen space with the UI camera, then casts from the
                // main camera up to 100 units against the Terrain layer only. On a miss the
                // position is left unchanged.
                Vector3 screenPoint = UIContainer.Instance.uiCamera.WorldToScreenPoint(UIContainer.Instance.TransGodSkill.position);
                Ray ray = Camera.main.ScreenPointToRay(screenPoint);
                RaycastHit hitInfo;
                if (Physics.Raycast(ray, out hitInfo, 100, 1 << Layer.Terrain))
                {
                    myTransform.position = hitInfo.point;
                }               
            }


        }
    }
}
