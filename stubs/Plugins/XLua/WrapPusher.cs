// Stands in for xLua's generated WrapPusher: the typed Push methods the project's wrappers call.
using System;
using UnityEngine;

namespace XLua
{
    public partial class ObjectTranslator
    {
        public void PushDestinyGameAttributeType(IntPtr L, Destiny.Game.AttributeType value)
        {
            Push(L, value);
        }

        /// <summary>
        /// Calls the general Push; xLua's generated pusher packs the value into struct userdata
        /// instead.
        /// </summary>
        public void PushUnityEngineVector2(IntPtr L, Vector2 value)
        {
            Push(L, value);
        }

        public void PushUnityEngineVector3(IntPtr L, Vector3 value)
        {
            Push(L, value);
        }

        public void PushUnityEngineBounds(IntPtr L, Bounds value)
        {
            Push(L, value);
        }

        public void PushUnityEngineColor(IntPtr L, Color value)
        {
            Push(L, value);
        }

        public void PushUnityEngineVector4(IntPtr L, Vector4 value)
        {
            Push(L, value);
        }
    }
}
