/*
 * Deactivates the game object of the NGUI camera held by UIContainer, then notifies NoviceEvent
 * listeners. NoviceOpenNGUICamera undoes this.
 */
using Destiny.Framework;
namespace Destiny.Game.Novice
{
    /// <summary>
    /// 强制指引关闭NGUI摄像机
    /// </summary>
    public class NoviceCloseNGUICamera
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            // nguiCamera must already be assigned.
            UIContainer.Instance.nguiCamera.gameObject.SetActive(false);

            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
