/*
 * Has NGUITools.CreateUI build a non-3D UI hierarchy on the Novice layer, then notifies
 * NoviceEvent listeners.
 */
using Destiny.Framework;

namespace Destiny.Game.Novice
{
    public class NoviceCreateNoviceUI
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            NGUITools.CreateUI(false, Layer.Novice);
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
