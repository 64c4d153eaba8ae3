/*
 * Extension that turns a list of IJSON items into a list of their ToJSON results in the same
 * order. The result is typed as object so it can be passed straight to a JSON writer.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Destiny.Framework
{
    public static class SourceHelper
    {
        public static object ToJSON<T>(this List<T> dataList)
            where T : IJSON
        {
            List<object> list = new List<object>();
            var dataList_count = dataList.Count;
            for (int i = 0; i < dataList_count; i++)
            {
                T data = dataList[i];
                list.Add(data.ToJSON());
            }
            return list;
        }
    }
}
