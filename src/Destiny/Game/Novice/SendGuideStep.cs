/*
 * Reports a guide step through request 310, sending the gamer ID and step as strings and the
 * serialized passport as bytes. It then notifies NoviceEvent listeners.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Core;
namespace Destiny.Game.Novice {
    public class SendGuideStep {
        public static void Execute(string param1, string param2, string param3, string param4) {
            // int.Parse throws on an empty or non-numeric param1, so nothing is sent and no event
            // fires.
            int step = int.Parse(param1);
            // The order is gamer ID, then step; gamer 1001 at step 5 gives "1001", "5".
            var list = new List<string>() {
				LocalCache.Gamer.GamerID.ToString (),
                step.ToString()
			};

            var bytes = new List<byte[]>();
            bytes.Add(SerializationHelper.Serialize<object>(LocalCache.Gamer.Passport));
            ClientHelper.SendRequestData(310, list, bytes);

            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
