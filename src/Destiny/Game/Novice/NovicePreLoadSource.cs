/*
 * Preloads the PreLoadSource entries whose IsFirst is set, then notifies NoviceEvent listeners.
 */
using Destiny.Framework;
using System.Collections.Generic;
using System.Linq;
namespace Destiny.Game.Novice
{
    /// <summary>
    /// 对指引中所需资源进行预加载
    /// </summary>
    public class NovicePreLoadSource
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            // Only entries with IsFirst are kept. An empty list is still passed to
            // PreLoadFromSource.
            List<PreLoadSource> sources = SourceCache<PreLoadSource>.GetSourceList().Where(s => s.IsFirst).ToList();
            PreLoadControl.Instance.PreLoadFromSource(sources);
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
