/*
 * Hosts tip content inside Container. fillContent reparents the content and hides it. Two
 * LateUpdate calls later, the container is sized to the content's bounds, the content is shown,
 * and Tip._show places it next to the target. After that, when CheckAnchor is set, each LateUpdate
 * pushes the container back inside the screen with a 5-unit margin, one horizontal edge and one
 * vertical edge chosen by IsRight and IsTop.
 */
using UnityEngine;
using Destiny.Game;

public class TipPanel : MonoBehaviour {
    public UIWidget Container;
    public bool CheckAnchor;
    public bool IsRight;
    public bool IsTop;

    /// <summary>
    /// Counts LateUpdate calls since the last fillContent; sizing runs when it reaches 2.
    /// </summary>
    int frame=0;

    int defaultWidth;
    
    GameObject tipObj;
    GameObject TargetObj;
    TipPosition tipPos;
    RectOffset offset;
    UISprite BG;

    void Awake() {
        // For example, a 1280-wide screen gives 448.
        defaultWidth = (int)(LocalCache.ScreenWidth * 0.35);
    }

    void LateUpdate() {
        frame++;

        // The first call after filling is skipped so widgets and anchors have a frame to settle
        // before bounds are measured.
        if (frame < 2) return;
        if (frame == 2) {
            try {
                calculateSize();
                // Errors in sizing or placement are logged so they do not stop the frame.
                Tip._show(TargetObj, tipPos, offset);
            }
            catch (System.Exception ex) {
                Logger.Log(ex.ToString());
            }
        }

        //Move into the screen    
        if (CheckAnchor) {

            float screenWidthHalf = LocalCache.ScreenWidth / 2f;
            float screenHeightHalf = LocalCache.ScreenHeight / 2f;
            if (Container.rightAnchor != null && Container.leftAnchor != null) {
                int bound = 5;
                //整个面板离边窗口之间的距离进行累加 如果不加入边界值，当面板
                //超出边界后，会出现错乱层级
                int room = 0;
                if (IsRight) {
                    Vector3 pos = Container.transform.localPosition;

                    // IsRight checks the left edge. For example, with half-width 640, x = -500 and
                    // width 300, room is -10, which is below 5. The container shifts by 15 to x =
                    // -485, leaving its left edge 5 units inside -640.
                    room = (int)(pos.x - Container.width / 2 + screenWidthHalf);
                    if (room < bound) {
                        Container.rightAnchor.absolute = -room + bound;
                        Container.leftAnchor.absolute = -Container.width - room + bound;
                        Vector3 thispos = Container.transform.localPosition;
                        Container.transform.localPosition = new Vector3(
                            thispos.x - room + bound, thispos.y, thispos.z);
                    }
                }
                else {
                    Vector3 pos = Container.transform.localPosition;
                    // The right edge is checked. For example, x = 550 and width 300 give room 60,
                    // so the container moves 65 left to x = 485, with its right edge at 635.
                    room = (int)(pos.x + Container.width / 2 - screenWidthHalf);
                    if (room > -bound) {
                        Container.leftAnchor.absolute = -room - bound;
                        Container.rightAnchor.absolute = Container.width - room - bound;
                        Vector3 thispos = Container.transform.localPosition;
                        Container.transform.localPosition = new Vector3(
                            thispos.x - room - bound, thispos.y, thispos.z);
                    }
                }
                if (IsTop) {
                    Vector3 pos = Container.transform.localPosition;
                    // IsTop uses the same rule vertically against the bottom edge; the else branch
                    // checks the top edge.
                    room = (int)(pos.y - Container.height / 2 + screenHeightHalf);
                    if (room < bound) {
                        Container.topAnchor.absolute = -room + bound;
                        Container.bottomAnchor.absolute = -Container.height - room + bound;
                        Vector3 thispos = Container.transform.localPosition;
                        Container.transform.localPosition = new Vector3(
                            thispos.x, thispos.y -room+ bound, thispos.z);
                    }
                }
                else {
                    Vector3 pos = Container.transform.localPosition;
                    room = (int)(pos.y + Container.height / 2 - screenHeightHalf);
                    if (room > -bound) {
                        Container.bottomAnchor.absolute = -room - bound;
                        Container.topAnchor.absolute = Container.height - room - bound;
                        Vector3 thispos = Container.transform.localPosition;
                        Container.transform.localPosition = new Vector3(
                            thispos.x, thispos.y - room - bound, thispos.z);
                    }
                }

            }
        }
    }

    public void ShowContentTip(GameObject tip, GameObject go, TipPosition pos, RectOffset offset,bool isToolTip) {
        TargetObj = go;
        tipPos = pos;
        // The target, position and offset are kept for Tip._show during sizing. ShowSpeicalTip
        // does not set them, so it reuses the last values.
        this.offset = offset;
        
        fillContent(tip, isToolTip);

    }

    public void ShowSpeicalTip(GameObject tip,bool isToolTip) {
        fillContent(tip, isToolTip);
    }


    void fillContent(GameObject tip,bool isToolTip) {
        // Resetting the counter makes LateUpdate size and place the new content again.
        frame = 0;
        tipObj = tip;
        // Any previous tip content is removed, so the container holds only this tip.
        UnityHelper.RemoveAllChildren(Container.transform);
        tip.transform.parent = Container.transform;
        tip.transform.localPosition = Vector3.zero;
        tip.transform.localScale = Vector3.one;
        //wait for anchor
        UIPanel panel = tip.GetComponent<UIPanel>();
        if (panel) {
            // The alpha is almost zero, not zero, so the panel is hidden while its layout still
            // updates; calculateSize sets it back to 1.
            panel.alpha = .001f;
        }

        BoxCollider container_collider = Container.GetComponent<BoxCollider>();
        if (container_collider != null) {
            // A tooltip leaves the collider off so hovering is not blocked; other tips enable it
            // to catch clicks.
            container_collider.enabled = !isToolTip;
        }
    }

    /// <summary>
    /// 计算预览面板的大小
    /// </summary>
    void calculateSize() {
        GameObject obj = tipObj;
        UIWidget container = Container.GetComponent<UIWidget>();
        Transform background = obj.transform.FindChild("Background");
        // The Background child's bounds are used when it exists; otherwise the bounds of the whole
        // tip are used.
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(obj.transform);
        if (background != null) {
            b = NGUIMath.CalculateRelativeWidgetBounds(background);
        }

        UIWidget widget= obj.GetComponent<UIWidget>();
        if (widget != null&&widget.pivot==UIWidget.Pivot.Top) {
            // Top-pivot content is raised by half its height so it is centred in the container.
            obj.transform.localPosition= new Vector3(0, b.size.y / 2, 0);
        }
        container.width = (int)b.size.x;
        container.height = (int)b.size.y;
        if (background != null) {
            // With a background, the content is shifted so the background sits at the container's
            // origin. This overrides the Top-pivot shift.
            obj.transform.localPosition = new Vector3(0, -background.localPosition.y, 0);
        }
        //recovery after anchor
        UIPanel panel = obj.GetComponent<UIPanel>();
        if (panel) {
            panel.alpha = 1;
        }
    }
    
    public int Height {
        get { 
			// Both sizes return 0 when no container is assigned.
			return Container==null?0:Container.height;
		}
    }
   
    public int Width {
        get {
			return Container == null?0:Container.width; 
		}
    }

}
