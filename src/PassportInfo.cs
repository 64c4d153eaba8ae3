/// <summary>
/// Carries four public string fields and has no methods, so nothing checks or defaults them beyond
/// null.
/// </summary>
public class PassportInfo
{
    public string userName;
    public string token;
    public string sdkTag;
    public string serverSdkTag;
}
