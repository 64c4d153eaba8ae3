/*
 * Shows another player's avatar in town and walks it toward positions sent for that player.
 * InitGamer binds the display data and map, and hides the avatar when show is false. SetDestPos
 * updates the target and jumps straight there while the avatar is inactive. Show activates it only
 * once a position is known and its map is the current map. A DRAG event carrying this object's
 * name turns on a focus ring and passes the player's data to the other-players UI. Move hides the
 * ring again once another name is clicked.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    public class OtherPlayerController : MobController
    {
        private int executeState;
        private Vector3 destMovePos;
        /// <summary>
        /// False until InitGamer with show set or SetDestPos supplies a target. Move and Show do
        /// nothing before then.
        /// </summary>
        private bool hasSetPos;
        private int curMapIndex;
        private GamerTownDisplay gamerTown;
        private GameObject goFocus;

        private void Awake()
        {
            this.AwakeInit();
            this.executeState = 0;
            goFocus = MobControllerHelper.AddChooseEffect(transform, 2);
            goFocus.SetActive(false);
        }

        public void InitGamer(GamerTownDisplay display, bool show)
        {
            this.gamerTown = display;
            this.curMapIndex = this.gamerTown.TownScreen;
            if (!show)
            {
                this.gameObject.SetActive(false);
            }
            else
            {
                this.hasSetPos = true;
                // A visible avatar starts with its own position as target, so it does not move
                // until SetDestPos is called.
                this.destMovePos = myTransform.position;
            }
        }

        public string GetGamerName()
        {
            if (this.gamerTown == null)
            {
                return string.Empty;
            }
            return this.gamerTown.GamerName;
        }

        public int GetMapIndex()
        {
            return this.curMapIndex;
        }

        public void SetDestPos(Vector3 pos, int mapIndex)
        {
            this.destMovePos = pos;
            this.hasSetPos = true;
            this.curMapIndex = mapIndex;
            // An inactive avatar is placed on the target directly, so it appears there when Show
            // activates it.
            if (this.gameObject != null && !this.gameObject.activeSelf && this.myTransform != null)
            {
                this.myTransform.position = this.destMovePos;
            }
        }

        public void Show()
        {
            if (this.hasSetPos && !this.gameObject.activeSelf&&this.curMapIndex==BattleCache.GetInstance().curMapIndex)
            {
                this.gameObject.SetActive(true);
            }
        }

        protected override void Move()
        {
            if (!this.gameObject.activeSelf)
            {
                return;
            }
            if (!this.hasSetPos)
            {
                return;
            }
            // Walks toward the target at speed 8 through MoveOutsideControl until the positions
            // are equal.
            if (this.myTransform.position != this.destMovePos)
            {
                MoveOutsideControl(this.destMovePos, 8, false, false);
            }

            // The focus ring stays only while this object is the current click target.
            if(goFocus.activeSelf && BattleCache.GetInstance().CurrentClickName != this.name){
                goFocus.SetActive(false);
            }
        }

        #region 事件接口
		public override bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evet)
		{
			if (evet.eventName == BattleEventEnum.DRAG) {
				// Only single-argument DRAG events are handled. The method returns true in every
				// case.
				if (evet.args.Length > 1)
				{
					return true;
				}
				// The first argument is the dragged object's name, and only a match with this
				// object's name selects it.
				string name = (string)evet.args[0];
				if (this.State == MobActionState.Die || this.State == MobActionState.Destroy)
				{
					return true;
				}
				if ((this == null) || (name != this.gameObject.name))
				{
					return true;
				}
				if (!goFocus.activeSelf) {
					goFocus.SetActive(true);
				}
				GameControl.Instance.OtherPlayers.SetUIData(this.gamerTown);
			}
			return true;
		}
        #endregion
    }
}
