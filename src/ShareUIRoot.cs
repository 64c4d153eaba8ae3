using UnityEngine;

/// <summary>
/// Root of the off-screen share panels; its camera renders them for the share screenshot.
/// </summary>
public class ShareUIRoot : MonoBehaviour
{
    public Camera UICamera;
}
