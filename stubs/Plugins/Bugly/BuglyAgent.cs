// Stand-in for the Bugly crash reporter (BuglyAgent): there is no crash service here, so it does nothing.
public static class BuglyAgent
{
    public static void ConfigDebugMode(bool enable)
    {
    }

    public static void InitWithAppId(string appId)
    {
    }
}
