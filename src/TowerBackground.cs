/*
 * Each frame, moves this object's panel to the scroll view's local position scaled by moveRate, so
 * the backdrop follows the scroll at its own rate.
 */
using UnityEngine;

public class TowerBackground : MonoBehaviour
{
    public bool IsFull;
    public UIScrollView TowerScroll;
    private UIPanel mPanel;
    public Vector2 moveRate;
    // Use this for initialization
    void Start()
    {
        mPanel = GetComponent<UIPanel>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 scrollCutPos = TowerScroll.transform.localPosition;
        float x = scrollCutPos.x * moveRate.x;
        float y = scrollCutPos.y * moveRate.y;
        // With moveRate (0.5, 0.5), a scroll at (100, -40) puts the panel at (50, -20), and z is
        // always 0.
        mPanel.transform.localPosition = new Vector3(x, y, 0);
        
    }



}
