/*
 * Loads the bubble prompt prefab, places it on the NGUI layer and shows a bubble built from param1
 * and param2. It then closes all windows and notifies NoviceEvent listeners.
 */
using Destiny.Framework;
namespace Destiny.Game.Novice {
    public class NoviceBubbleNPC {
        public static void Execute(string param1, string param2, string param3, string param4) {
            NoviceBubbleNPCPrompt noviceNpcPrompt = AssetBundleLoader.getInstance().CreateGameObject("Novice/BubbleNPCPrompt").GetComponent<NoviceBubbleNPCPrompt>();
            UIHelper.AddToUIRootByLayer(noviceNpcPrompt.transform, Layer.NGUI);
            noviceNpcPrompt.showBubble(param1, param2);
            // This runs after the bubble has been added, so the bubble is already in place when
            // the windows close.
            WindowManager.CloseAllWindow(false);
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
