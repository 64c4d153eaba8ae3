using UnityEngine;
public class SliderBase : MonoBehaviour
{
    private void Update()
    {
#if UNITY_EDITOR || UNITY_STANDALONE 
        //判断滑动
        CheckSlider();
#endif
    }
    public void LateUpdate()
    {
        if (!isDrag)
            return;

        if (dragDelta >= SliderDistance && OnSlider != null)//此处改变滑动起始位置
        {
            isDrag = false;
            OnSlider(dragDirection);
        }
    }
    #region Input
    private bool isDrag;
    private float dragDelta;
    public float SliderDistance = 10;
    public System.Action<Slider> OnSlider;
    private Vector2 dragStartPoint;
    private Slider dragDirection;
    private void OnDragStart()
    {
        dragStartPoint = UICamera.currentTouch.pos;
        isDrag = true;
    }
    private void OnDrag(Vector2 delta)
    {
        dragDelta = Mathf.Abs(dragStartPoint.x - UICamera.currentTouch.pos.x);
        Vector2 dragPoint = UICamera.currentTouch.pos;
        if (dragPoint.x > dragStartPoint.x)
            dragDirection = Slider.Right;
        else
            dragDirection = Slider.Left;
    }
    private void OnDragEnd()
    {
        isDrag = false;
    }
    #endregion

    #region Slider
    Ray ray;
    RaycastHit hit;
    private void CheckSlider()
    {
    }
    #endregion
}
