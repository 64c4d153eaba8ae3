/*
 * Shows a revive confirmation popup. SetData creates one avatar icon per gamer under the grid.
 * Confirming and finishing the close animation both send MijingGetTouch to
 * MijingOperationController and destroy the popup.
 */
using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;

namespace Destiny.Mijing
{
    public class MijingUIReviveConfirm : EffectAnimator
    {
        public UIGrid Grid;
        public GameObject GoConfirm;

        private List<MiJingGamer> listGamer;

        protected override void Awake()
        {
            base.Awake();
            UIEventListener.Get(GoConfirm).onClick = OnConfirm;
        }

        public void SetData(List<MiJingGamer> list)
        {
            listGamer = list;

            // Here i holds the count and iMax is the index counting up from 0. For example, 3
            // gamers create icons for entries 0, 1 and 2.
            for (int i = list.Count, iMax = 0; iMax < i; iMax++)
            {
                var goAvatar = MijingUIFactory.CreateNGUI("UI/Components/Gamer/GamerAvatarIcon", Vector3.zero, Grid.transform);
                var comp = goAvatar.GetComponent<GamerAvatarIcon>();
                comp.SetMijingGamer(list[iMax]);
            }
            // The grid is repositioned once, after all avatars have been added, to lay them out.
            Grid.Reposition();
        }

        void OnConfirm(GameObject go)
        {
            ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
            Destroy(gameObject);
        }

        public override void OnCloseFinished()
        {
            base.OnCloseFinished();

            ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
            Destroy(gameObject);
        }
    }
}
