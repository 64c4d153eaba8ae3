// Stands in for xLua's example scripts that the project's generated DelegateBridge and hot-fix delegates name:
// only the types, as those files use them.
using System;
using UnityEngine;

public class HotfixCalc
{
}

public struct StructTest
{
}

public class InvokeLua
{
    public interface ICalc
    {
    }

    public delegate ICalc CalcNew(int mult);
}

// Runs a yielded value as a coroutine step for Lua, then calls Lua back.
public class Coroutine_Runner : MonoBehaviour
{
    public void YieldAndCallback(object value, Action action)
    {
        StartCoroutine(YieldThenCall(value, action));
    }

    private System.Collections.IEnumerator YieldThenCall(object value, Action action)
    {
        yield return value;
        action();
    }
}

// A behaviour scripted in Lua: its script (asset or text) and the objects handed to the script.
public class LuaBehaviour : MonoBehaviour
{
    public TextAsset luaScript;
    public string luaText;
    public Injection[] injections;
}

[Serializable]
public class Injection
{
}

public class CSCallLua
{
    public delegate int FDelegate(int a);

    public delegate Action GetE();
}

namespace XLuaTest
{
    public struct MyStruct
    {
    }

    public enum MyEnum
    {
        E1,
    }

    public delegate int IntParam(int p);

    public delegate Vector3 Vector3Param(Vector3 p);

    public delegate MyStruct CustomValueTypeParam(MyStruct p);

    public delegate MyEnum EnumParam(MyEnum p);

    public delegate decimal DecimalParam(decimal p);

    public delegate void ArrayAccess(Array arr);
}
