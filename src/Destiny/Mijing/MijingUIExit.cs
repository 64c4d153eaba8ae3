/*
 * Runs the leave button. Releasing the press (isDown false) opens a confirmation, and the same
 * confirmation opens when a MijingLeaveConfirm event arrives. Confirming first tells
 * MijingOperationController to stop accepting touches and sets exit, which makes further presses
 * do nothing. If fromFirstLoad is set, it then sends MiJingLeave to the server; otherwise it
 * notifies MijingController with the local gamer id.
 */
using Destiny.Mijing;
using UnityEngine;


namespace Destiny.Mijing
{
    public class MijingUIExit : MonoBehaviour
    {
        ButtonBase button;

        /// <summary>
        /// Set once leaving is confirmed and never cleared here, so one button instance triggers
        /// only one leave.
        /// </summary>
        bool exit = false;
        
        private void Awake()
        {
            this.button = base.GetComponent<ButtonBase>();
            this.button.PressFunc = this.OnClickButton;

            ClientNotifier.GetInstance().Bind(this);
        }

        private void OnDestroy()
        {
            ClientNotifier.GetInstance().Unbind(this);
        }

        [Observer(GameLogType.MijingLeaveConfirm)]
        public void OnMijingLeaveConfirm(GameEvent evt)
        {
            Confirm.Show(
                TextLocation.GetText("T0011"),
                TextLocation.GetText("T0012"),
                ConfirmOK);
        }

        void OnClickButton(bool isDown)
        {
            if (exit)
                return;

            if (!isDown)          
                OnMijingLeaveConfirm(null);           
        }

        void ConfirmOK()
        {
            // Touch input is blocked before the leave starts, so no further dungeon interaction
            // happens while leaving.
            ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingCannotTouch, null);
            if (MijingCache.Instance.fromFirstLoad)
            {
                exit = true;
                ClientHelper.SendRequest(this, GameRequestType.MiJingLeave, new object[] { MijingCache.Instance.MijingInfo.UniqueID });
            }
            else
            {
                exit = true;
                GameEvent evt = new GameEvent();
                evt.addArgs(LocalCache.Gamer.GamerID);
                ClientNotifier.GetInstance().Notify<MijingController>(GameLogType.MiJingLeave, evt);
            }
        }
    }
}
