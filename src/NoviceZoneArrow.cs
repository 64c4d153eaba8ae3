/*
 * Shows a direction arrow while this object's renderer is off screen. OnBecameInvisible schedules
 * Hide after 0.5 s, and OnBecameVisible cancels it. Update then either shows the arrow, pointed
 * from this object's local position, or hides it.
 */
using UnityEngine;
using Destiny.Framework;

public class NoviceZoneArrow : MonoBehaviour {
    private MapDirectionArrow _directionArrow;
    public MapDirectionArrow DirectionArrow
    {
        get
        {
            // The arrow is loaded on first access and the same instance is reused afterwards.
            if (_directionArrow == null)
            {
                _directionArrow = AssetBundleLoader.getInstance().CreateGameObject(
               "UI/Components/Map/DirectionArrow", 0, 0, 0).GetComponent<MapDirectionArrow>();
            }
            return _directionArrow;
        }
    }
    private Vector3 localArrowPos;

    private ZoneContent _ZoneContent;
	// Use this for initialization
	void Start () {
        _ZoneContent = ZoneController.Instance.ZoneContent;
	}
    /// <summary>
    /// Starts false, so the arrow is shown until the first visibility callback.
    /// </summary>
    private bool IsInScreen;
	// Update is called once per frame
	void Update () {
        if (!IsInScreen)
        {
            DirectionArrow.gameObject.SetActive(true);
            DirectionArrow.RefreshPosAndAngle(this.transform.localPosition );
        }
        else
        {
            DirectionArrow.gameObject.SetActive(false);
        }
	}


    void OnBecameVisible()
    {
        IsInScreen = true;
        CancelInvoke("Hide");
    }


    void OnBecameInvisible()
    {
        // An absence shorter than 0.5 s never shows the arrow, because becoming visible cancels
        // the pending Hide.
        Invoke("Hide", 0.5f);
    }

    void Hide()
    {
        IsInScreen = false;
    }
}
