/// <summary>
/// Marked with XLua's CSharpCallLua so that C# can invoke a Lua function through this signature,
/// including its out and ref parameters.
/// </summary>
[XLua.CSharpCallLua]
public delegate int TestOutDelegate(HotfixCalc calc, int a, out double b, ref string c);
