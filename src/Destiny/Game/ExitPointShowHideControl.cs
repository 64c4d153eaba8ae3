/*
 * Each frame hides go while the NGUI camera exists but its object is inactive, and shows go
 * otherwise, including when no NGUI camera is set.
 */
using UnityEngine;
using Destiny.Game;

namespace Destiny.Game
{
    public class ExitPointShowHideControl : MonoBehaviour
    {
        public GameObject go;

        void Update()
        {
            if (UIContainer.Instance.nguiCamera != null && !UIContainer.Instance.nguiCamera.gameObject.activeSelf)
            {
                if (go.activeSelf) go.SetActive(false);
            }
            else
            {
                if (!go.activeSelf) go.SetActive(true);
            }
        }
    }
}
