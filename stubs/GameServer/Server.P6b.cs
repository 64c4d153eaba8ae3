// P6b's requests: the bag, the tower's rooms (smithy, canteen, hotel, headquarters, money house, academy) and the wiki,
// each answered from the account's state in the positions the client's dispatcher reads.
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

namespace GameServer
{
    public partial class Server
    {
        partial void HandleP6b(Session session, RequestData request, List<Message> replies)
        {
            Account account = session.Account;
            if (account == null) return;
            switch (request.Type)
            {
                case (int)GameRequestType.UseItem:
                    // The used items are paid; what a use gives is not rebuilt.
                    int itemID = int.Parse(Var(request, 1));
                    int number = int.Parse(Var(request, 2));
                    if (account.Items.Find(i => i.ItemID == itemID && i.Number >= number) == null)
                    {
                        replies.Add(Fail(GameExceptionType.ItemNotEnough));
                        break;
                    }
                    replies.Add(DepositPay(account, DepositType.UseItem, GameValueType.Unknown, 0, new List<Item> { new Item(itemID, number) }));
                    Message used = Reply(GameLogType.ItemUse);
                    used.AddInt(itemID);
                    used.AddInt(number);
                    replies.Add(used);
                    break;
                case (int)GameRequestType.QuerySmithy:
                    Message smithy = Reply(GameLogType.SmithyQuery);
                    smithy.Obj.Add(SerializationHelper.Serialize(account.SmithyData));
                    replies.Add(smithy);
                    break;
                case (int)GameRequestType.GetReserveItem:
                    // The queue's product goes to the bag and the queue is empty again.
                    SmithyReserve reserve = account.SmithyData.ReserveList.Find(r => r.Index == int.Parse(Var(request, 1)));
                    var products = new List<Item> { reserve.DropItem ?? new Item(reserve.ItemID, 1) };
                    replies.Add(DepositGain(account, DepositType.SmithyGetReserve, GameValueType.Unknown, 0, products));
                    reserve.ItemID = 0;
                    reserve.DropItem = null;
                    Message got = Reply(GameLogType.SmithyGetReserveItem);
                    got.Obj.Add(SerializationHelper.Serialize(products));
                    got.Obj.Add(SerializationHelper.Serialize(account.SmithyData.ReserveList));
                    replies.Add(got);
                    break;
            }
        }
    }
}
