/*
 * Exposes a name label and a progress bar; its Unity lifecycle methods do nothing.
 */
using UnityEngine;
using Destiny;

public class MapNPCBlood : MonoBehaviour
{
    public UILabel LblName;
    public ProgressBar Progress;

    void Start()
    {
    }

    void Update()
    {
    }

    void OnDestroy()
    {
    }
}
