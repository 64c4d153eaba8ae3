using UnityEngine;
/// <summary>
/// Voice chat service settings kept as compile time constants.
/// </summary>
public class ThridPartAndFramework
{

    /// <summary>
    /// GVoiceApp.ID
    /// </summary>
    public const string gvoice_app_id = "YOUR_GVOICE_APP_ID";

    /// <summary>
    /// GVoiceApp.Key
    /// </summary>
    public const string gvoice_app_key = "YOUR_GVOICE_APP_KEY";
}
