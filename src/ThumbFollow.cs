/*
 * Moves this object around its parent on a circle of radius R from UIProgressBar.current's value:
 * 0 puts it at the top, 0.25 at the left.
 */
using UnityEngine;
using Destiny.Game;

public class ThumbFollow : MonoBehaviour {

    /// <summary>
    /// 按钮到圆心的半径
    /// </summary>
    public float R = 115;

    public void ChangeValue() {
        float radian = (360 - UIProgressBar.current.value * 360) * Mathf.Deg2Rad;
        Vector3 pos = new Vector3();
        pos.x = Mathf.Sin(radian) * R;
        //这里就是算出按钮的圆形走向
        pos.y = Mathf.Cos(radian) * R;
        pos.z = transform.position.z;
        //因为按钮的y轴才是一圈,x是往下120度走的,所以给这里做出转化
        Vector3 position = transform.parent.TransformPoint(pos);
        transform.position = position;
    }
}
