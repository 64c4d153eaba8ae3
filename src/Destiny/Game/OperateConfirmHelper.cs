/*
 * Keeps the player's per-operation confirmation settings in LocalCache.OperateConfirmList, where a
 * type that is present was set with ignoreConfirm true. Every real change is sent to the server as
 * the full list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;

namespace Destiny.Game {
    /// <summary>
    /// 操作确认帮助
    /// </summary>
    public static class OperateConfirmHelper {
        /// <summary>
        /// 获得操作确认
        /// </summary>
        /// <param name="type">操作确认类</param>
        /// <returns>是否操作确认</returns>
        public static Boolean GetConfirm(OperateConfirmType type) {
            // Returns true only when the type is in the list, that is, after SetConfirm was called
            // for it with ignoreConfirm true and not reversed since.
            return LocalCache.OperateConfirmList.Has(i => {
                return i == type;
            });
        }
        /// <summary>
        /// 设置操作确认
        /// </summary>
        /// <param name="type">操作确认类</param>
        /// <param name="ignoreConfirm">忽略操作确认</param>
        public static void SetConfirm(OperateConfirmType type, Boolean ignoreConfirm) {
            Boolean result = LocalCache.OperateConfirmList.Has(i => {
                return i == type;
            });
            // When the list already matches the request, the method returns before sending
            // anything, so repeated calls add no duplicate entries and make no request.
            if (ignoreConfirm) {
                if (result) {
                    return;
                }
                LocalCache.OperateConfirmList.Add(type);
            } else {
                if (!result) {
                    return;
                }
                LocalCache.OperateConfirmList.RemoveAll(t => {
                    return t == type;
                });
            }
            // The whole list is sent rather than the change, as comma-separated integer enum
            // values; for entries 2 and 5 the string is "2,5", and an emptied list sends an empty
            // string.
            String list = String.Join(",", LocalCache.OperateConfirmList.Select(i => {
                return ((Int32)i).ToString();
            }).ToArray());
            List<String> datas = new List<String>();
            datas.Add(LocalCache.Gamer.GamerID);
            datas.Add(list);
            List<Byte[]> bytes = new List<Byte[]>();
            // The local list is changed before the request is sent, along with the gamer id and
            // the serialized passport.
            bytes.Add(SerializationHelper.Serialize<Object>(LocalCache.Gamer.Passport));
            ClientHelper.SendRequestData(GameRequestType.SetOperateConfirm, datas, bytes);
        }
    }
}
