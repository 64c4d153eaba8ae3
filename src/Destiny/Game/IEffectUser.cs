/*
 * An effect ID, its string values and a read-only EffectSource.
 */
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    public interface IEffectUser
    {
        int EffectID { get; set; }

        List<string> EffectValues { get; set; }

        EffectSource Data { get; }
    }
}
