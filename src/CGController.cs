/*
 * When a loading screen is active, reports loading as complete as soon as this component starts.
 */
using UnityEngine;

public class CGController : MonoBehaviour
{
    void Start()
    {
        if (LoadManager.IsLoading)
        {
            LoadManager.SetProgress(100);
        }
    }
}
