using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// 全局静态数据缓存类
    /// 一些本地加载的静态数据可以通过此类进行缓存
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public static class GlobalDataCache<T>
    {

        /// <summary>
        /// There is one table per type argument T, so the same id under List&lt;int&gt; and under
        /// another T refers to separate entries.
        /// </summary>
        private static Dictionary<string, T> table = new Dictionary<string, T>();

        /// <summary>
        /// 强制替换当前缓存数据
        /// </summary>
        /// <param name="id"></param>
        /// <param name="value"></param>
        public static void Renew(string id, T value)
        {
            // Renew overwrites any existing entry for the id, so calling it twice keeps only the
            // last value.
            if (table.ContainsKey(id))
            {
                table[id] = value;
            }
            else
            {
                table.Add(id, value);
            }
        }

        /// <summary>
        /// 获取目标数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static T Get(string id)
        {
            // An unknown id returns default(T), which is null for reference types.
            return table.ContainsKey(id) ? table[id] : default(T);
        }
    }
}
