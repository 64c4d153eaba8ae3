/*
 * Turns mouse or touch input into map commands. The component registers with ClientNotifier and
 * polls input each frame only in its GetTouch state. The MijingGetTouch and MijingCannotTouch
 * notifications switch that state on and off, together with the cache's CanTouch flag. GetTouch
 * records a press, drag or release: presses over UI are marked and ignored, while presses on
 * terrain inside the boundary or on items record the hit. SendMessage then turns terrain input
 * into move requests for the player controller, and item presses and releases into click
 * notifications for item controllers.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

namespace Destiny.Mijing
{
    public class MijingOperationController : MonoBehaviour
    {
        /// <summary>
        /// None by default, so Update does nothing until a MijingGetTouch notification arrives.
        /// </summary>
        private MijingOperationEnum state; 
        private LayerMask movemaskTerrain;
        private LayerMask downMask;
        private LayerMask uiMask;
        private Ray ray;
        private RaycastHit hit;
        private Vector3 hitPoint = Vector3.zero;
        /// <summary>
        /// Layer of the last accepted press. It and hitPoint keep their values until the next
        /// accepted press, so a release is reported against that press.
        /// </summary>
        private int layerIndex;
        private bool mouseDown;
        private bool mouseHold;
        private bool mouseUp;
        private string clickName;

        /// <summary>
        /// Created lazily on first use from the asset bundle, placed at local (0,3,0) and rotated
        /// 90 degrees about X.
        /// </summary>
        private MapInputPosition _inputPoint;
        public MapInputPosition InputPoint
        {
            get
            {
                if (_inputPoint == null)
                {
                    GameObject prefab = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Map/MapInputPosition");
                    prefab.transform.localPosition = new Vector3(0, 3, 0);
                    prefab.transform.eulerAngles = new Vector3(90, 0, 0);
                    prefab.transform.localScale = Vector3.one;
                    this._inputPoint = prefab.GetComponent<MapInputPosition>();
                }
                return _inputPoint;
            }
        }

        private void Start()
        {
            ClientNotifier.GetInstance().Bind<MijingOperationController>(this);
            state = MijingOperationEnum.None;
            //检测层
            movemaskTerrain = 1 << Layer.Terrain | 1 << Layer.MapObstacle;
            downMask = 1 << Layer.Terrain | 1 << Layer.Item | 1 << Layer.MapObstacle | 1 << Layer.ItemObstacle;
            uiMask = 1 << Layer.UI | 1 << Layer.NGUI;
        }

        void Update()
        {
            switch (state)
            {
                case MijingOperationEnum.GetTouch:
                    //获取鼠标点击或触摸屏幕
                    GetTouch();
                    //发送信息
                    SendMessage();
                    break;
                default:
                    break;
            }
        }
        private void GetTouch()
        {
            mouseDown = false;
            mouseHold = false;
            mouseUp = false;
            if (Input.GetMouseButtonDown(0))
            {
                // Any new press clears the pending event type, even if the press is then rejected.
                MijingCache.Instance.TriggerEventType = MiJingEventType.None;
                Ray temp = MijingCache.Instance.UICamera.ScreenPointToRay(Input.mousePosition);
                // Both the UI camera and the NGUI camera are tested. A hit on either marks the
                // press as UI, so drags are ignored until release.
                if (Physics.Raycast(temp, 999, uiMask.value))
                {
                    clickName = "ui";
                    return;
                }
                temp = MijingCache.Instance.NGUICamera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(temp, 999, uiMask.value))
                {
                    clickName = "ui";
                    return;
                }
                ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit, 999, downMask.value))
                {
                    if (hit.collider.gameObject.layer == Layer.Terrain)
                    {
                        // Terrain hits outside the boundary and obstacle hits are dropped without
                        // setting any flag.
                        if (!MijingHelper.CheckInBoundary(hit.point))
                        {
                            return;
                        }
                    }
                    else if (hit.collider.gameObject.layer == Layer.MapObstacle)
                    {
                        return;
                    }
                    clickName = hit.collider.name;
                    hitPoint = hit.point;
                    // Height is flattened, so move targets lie on the y = 0 plane.
                    hitPoint.y = 0;
                    layerIndex = hit.collider.gameObject.layer;

                    //按下
                    mouseDown = true;
                    mouseHold = false;
                    mouseUp = false;
                }
            }
            else if (Input.GetMouseButton(0))
            {
                if (clickName == "ui")
                {
                    //这个需要的判断的目的是，当在点击操作UI，如果拖动出面板，会判断出下层有寻路的效果，会坐标改变
                    return;
                }
                ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit, 999, movemaskTerrain.value))
                {
                    // Drags move the player only when the press began on terrain; a press on an
                    // item never turns into a drag.
                    if (layerIndex != Layer.Terrain)
                    {
                        return;
                    }
                    if (!MijingHelper.CheckInBoundary(hit.point))
                    {
                        return;
                    }
                    else if (hit.collider.gameObject.layer == Layer.MapObstacle)
                    {
                       
                        return;
                    }
                    hitPoint = hit.point;
                    hitPoint.y = 0;

                    //按下
                    mouseDown = false;
                    mouseHold = true;
                    mouseUp = false;
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                clickName = string.Empty;

                //松开
                mouseDown = false;
                mouseHold = false;
                mouseUp = true;
            }
        }
        private void SendMessage()
        {
            // Frames with no accepted press, drag or release send nothing.
            if (!mouseDown && !mouseHold && !mouseUp)
            {
                return;
            }
            if (mouseDown)
            {
                MijingCache.Instance.TouchName = clickName;
            }

            if (layerIndex == Layer.Terrain)
            {
                // Press, drag and release on terrain all send a move to hitPoint; only the press
                // plays the input marker.
                MijingCache.Instance.ClickItem = false;
                if (mouseDown)
                {
                    if (InputPoint != null)
                    {
                        InputPoint.Play(hitPoint);
                    }
                }
                GameEvent evt = new GameEvent();
                evt.addArgs(this.hitPoint);
                evt.addArgs(0);//类型：0表示点击空白区域，1表示点击物品
                evt.addArgs(string.Empty);
                evt.addArgs(LocalCache.Gamer.GamerID);
                evt.addArgs(true);
                ClientNotifier.GetInstance().Notify<MijingPlayerController>(GameLogType.MijingMyMove, evt);
            }
            else if (layerIndex == Layer.Item || layerIndex == Layer.ItemObstacle)
            {
                MijingCache.Instance.ClickItem = true;
                GameEvent evt = new GameEvent();
                evt.addArgs(clickName);
                ClientNotifier.GetInstance().Notify<MijingItemController>(GameLogType.MijingClickItem, evt);
            }
        }
        void OnDestroy()
        {
            ClientNotifier.GetInstance().Unbind<MijingOperationController>(this);
        }
        #region 消息处理函数
        [Observer(GameLogType.MijingGetTouch)]
        public void OnMijingGetTouch(GameEvent evt)
        {
            state = MijingOperationEnum.GetTouch;
            MijingCache.Instance.CanTouch = true;
        }
        [Observer(GameLogType.MijingCannotTouch)]
        public void OnMijingCannotTouch(GameEvent evt)
        {
            state = MijingOperationEnum.None;
            MijingCache.Instance.CanTouch = false;
        }
        #endregion
    }
}
