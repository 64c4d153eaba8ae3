// Stands in for xLua's marker attributes: code generation and hot-fix marks, read by nothing at run time here.
using System;

namespace XLua
{
    /// <summary>Marks a class whose methods a Lua script may replace.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class HotfixAttribute : Attribute
    {
    }

    /// <summary>Marks a generated delegate type that a hot-fixed method is bound through.</summary>
    [AttributeUsage(AttributeTargets.Delegate)]
    public class HotfixDelegateAttribute : Attribute
    {
    }

    /// <summary>Marks a delegate or interface that C# calls Lua through.</summary>
    public class CSharpCallLuaAttribute : Attribute
    {
    }

    /// <summary>Marks a type whose members Lua may call.</summary>
    public class LuaCallCSharpAttribute : Attribute
    {
    }

    /// <summary>Marks a static method handed to Lua as a C function.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
