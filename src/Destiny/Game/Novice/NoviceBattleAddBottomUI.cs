using Destiny.Framework;
using UnityEngine;
namespace Destiny.Game.Novice
{
    /// <summary>
    /// 强制指引添加底部按钮
    /// </summary>
    public class NoviceBattleAddBottomUI
    {
        /// <summary>
        /// Makes sure a bottom button bar can exist for the guide; when it already exists nothing
        /// is created.
        /// </summary>
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            if (WindowManager.BottomButtonContent == null)
            {
                // Without an NGUI root, the root is created with the button content under it;
                // with one, the button content is loaded under it here.
                if (UIContainer.Instance.NGUIRoot == null)
                {
                    NGUIRoot root = WindowManager.CreateNUUIRoot(-40);
                    UIContainer.Instance.NGUIRoot = root.gameObject;
                    UIContainer.Instance.nguiCamera = root.NGUICamera;
                }
                else
                {
                    GameObject go = PreLoadControl.Instance.GetUI("UI/Components/Common/SystemButtonContent", new Vector3());
                    // Reparenting keeps world scale, so position and scale are reset to sit at the
                    // root's origin.
                    go.transform.parent = UIContainer.Instance.NGUIRoot.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    go.layer = Layer.NGUI;
                }
            }



            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
