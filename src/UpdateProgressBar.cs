using UnityEngine;

/// <summary>
/// The download progress of the resource packs at start: which pack, what is being done, and a bar.
/// </summary>
public class UpdateProgressBar : MonoBehaviour
{
    public UILabel lblProgress;
    public UILabel lblState;
    public UISlider slider;
}
