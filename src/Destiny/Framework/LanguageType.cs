/*
 * Three locale codes, then Default, which is last (3), not 0.
 */
using UnityEngine;

namespace Destiny.Framework
{
    public enum LanguageType
    {
        zhCN,
        enUS,
        zhTW,
        Default
    }
}
