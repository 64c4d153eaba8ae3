using UnityEngine;

/// <summary>
/// Popup confirming a share; ShareManager hides it once the share succeeds.
/// </summary>
public class WeiXinShareConfirmPanel : MonoBehaviour
{
}
