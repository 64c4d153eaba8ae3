/*
 * Places an arrow on the edge of a screen rectangle, on the line from the origin (the player)
 * toward a target position, and turns the arrow to match.
 */
using UnityEngine;

public class MapDirectionArrow : MonoBehaviour {
    private Transform arrowTrans;

    private float maxW = 317; //983* 0.323
    private float maxH = 478;
    private float minH = -500;

    void Awake() {
        arrowTrans = transform;
        Destiny.Game.UIHelper.AddToUIRoot(transform);
    }        

    public void RefreshPosAndAngle(Vector3 from) {        
        Vector3 v1 = from;
        Vector3 v2 = Vector3.zero;  //player pos
        float x, y, angle;

        //垂直时
        if (v1.x == v2.x) {
            if (v1.y > v2.y) {
                x = 0;
                y = minH;
                angle = 180;
            } else {
                x = 0;
                y = maxH;
                angle = 0;
            }
        } else {
            float a = (v1.y - v2.y) / (v1.x - v2.x);
            float b = (v1.x * v2.y - v1.y * v2.x) / (v1.x - v2.x);

            // Example: from (100, 100) gives atan2(-100, -100) = -135°, plus 90, giving -45°; with
            // a = 1 and b = 0 the arrow sits at (317, 317).
            angle = Mathf.Atan2((v2.y - v1.y), (v2.x - v1.x)) / Mathf.PI * 180 + 90;

            if (v1.x > v2.x) {
                x = maxW;
            } else {
                x = -maxW;
            }            
            y = a * x + b;
            // Steep lines miss the side edges. For example, from (10, 100) gives y = 3170, so y
            // becomes 478 and x becomes 47.8.
            if (y < -maxH || y > maxH) {
                if (v1.y > v2.y) {
                    y = maxH;
                } else {
                    y = minH;
                }
                x = (y - b) / a;
            }
        }
        arrowTrans.localPosition = new Vector3(x, y);
        arrowTrans.localEulerAngles = new Vector3(0, 0, angle);
    }
}
