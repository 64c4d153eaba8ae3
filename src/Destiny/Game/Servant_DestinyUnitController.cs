/*
 * Places a destiny unit on the ground beneath its UI marker instead of letting it walk. Reset
 * picks the player or enemy marker by index and stops navigation, and Move then repositions the
 * unit each time it is called. In multiplayer PVP a hero jumps to the player start point and any
 * other unit jumps to a fixed position string. In every other mode, SetPos casts a ray from the
 * main camera through the marker's screen point onto the terrain.
 */
using UnityEngine;
namespace Destiny.Game
{
	public class DestinyUnitController : DoNothingController
	{
        private Vector3 destinyScreen;
        private Vector3 destinyPos;
        private Transform uiDest;
	    void Awake()
		{
            AwakeInit();
        }

	    public override void Reset()
		{
			base.Reset();

			//获取命运位置
            if (index == 0)
            {
                uiDest = UIContainer.Instance.DestinyPosition.transform;
            }
            else if (index == 1)
            {
                uiDest = UIContainer.Instance.EnemyDestinyPosition.transform;
            }

		    if (nav != null)
		    {
                nav.Stop();
            }
        }

        protected override void Move()
        {
            // A unit with index 2 is never moved by this controller.
            if (index == 2)
            {
                return;
            }

            if (LocalCache.BattleMode == BattleModeEnum.Multiple)
            {
                if (BattleCache.GetInstance().IsPVP)
                {
                    string nonHeroPos = "0|20|180|1";

                    Vector3 position = UnitContainer.Instance.GetPosition(BattleCache.GetInstance().PlayerStartPos).Position;
                    Vector3 nonHeroPosition = UnitContainer.Instance.GetPosition(nonHeroPos).Position;

                    // Only hero-category units use the player start point; all others share the
                    // fixed position.
                    myTransform.position = Category != FacadeCategoryEnum.Hero ? nonHeroPosition : position;
                }
                else
                {
                    SetPos();
                }
            }
            else
            {
                SetPos();
            }
        }

        private void SetPos()
        {
            // While the screen shakes, the unit stays where it was.
            if (GameControl.Instance.IsShaking())
            {
                return;
            }

            if (GameControl.Instance.state != GameState.Story)
            {
                // The marker is projected with the UI camera, and that screen point is re-cast
                // with the main camera to turn a UI location into a world point. Only terrain
                // within 1000 units can be hit, and a miss leaves the position unchanged.
                destinyScreen = UIContainer.Instance.uiCamera.WorldToScreenPoint(uiDest.position);
                Ray ray = Camera.main.ScreenPointToRay(destinyScreen);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 1000, 1 << Layer.Terrain))
                {
                    destinyPos = hit.point;
                    // The height is forced to 0, discarding the terrain height at the hit point.
                    destinyPos.y = 0;
                    myTransform.position = destinyPos;
                }

                if (index == 0)
                {
                    // Only the player's unit, index 0, reports its position to TempDestinyControl.
                    TempDestinyControl.Instance.SetCastUnitPos(myTransform.position);
                }
            }
        }
	}
}

public class DestPosition : MonoBehaviour
{
    public Transform SetPosition;
}
