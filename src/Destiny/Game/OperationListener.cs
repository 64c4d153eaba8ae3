/*
 * Turns left-mouse input into battle events each frame. OperatorNormal polls the button and
 * raycasts on a press to decide what was touched. It leaves the result in shared fields
 * (layerIndex, hitPoint, curPos, clickname and the three phase flags), which Update then reads to
 * dispatch DRAG, TOUCH or RELEASE events to the facade categories matching the touched layer. A
 * press that lands on a UI or NGUI collider is taken by the UI and starts nothing. Nothing is
 * polled in record battle mode or while a novice step blocks input.
 */
using UnityEngine;
using Destiny.Game;

namespace Destiny.Game
{
    public class OperationListener : MonoBehaviour
    {
        /// <summary>
        /// Static, so one switch turns dispatch off for every listener; Start sets it true, and
        /// while it is false input is still polled but no events are sent.
        /// </summary>
        public static bool isEnabled = false;
        private bool inOperating = false;
        private Vector3 first = Vector2.zero;
        /// <summary>
        /// Vertical drag direction in screen space: 1 up, -1 down, 0 while the cursor stays within
        /// mouseDis pixels of the reference point.
        /// </summary>
        private int moveDir = 0;
        private Ray ray;
        private RaycastHit hit;
        /// <summary>
        /// Layer of the object picked on the press; it chooses which branch of Update dispatches
        /// for the whole press, hold and release.
        /// </summary>
        private int layerIndex = 0;
        private Vector3 hitPoint = Vector3.zero;
        private LayerMask movemaskTerrain;
        private LayerMask downMask;
        private LayerMask uiMask;
        string clickname;

        private bool bMouseDown = false;
        private bool bMouseHold = false;
        private bool bMouseUp = false;
        private Vector3 curPos;
        private Vector3 deltaPos;

        private Vector3 second = Vector2.zero;

        /// <summary>
        /// Dead zone in screen pixels for moveDir; e.g. with first.y at 100, a cursor at y 108
        /// gives 0 and at y 115 gives 1.
        /// </summary>
        private float mouseDis = 10f;

        void Start()
        {
            isEnabled = true;

            // Masks are bit sets of layer indices: the hold raycast sees only terrain, the press
            // raycast sees every interactive layer, and the UI mask is tested through both UI
            // cameras.
            movemaskTerrain = 1 << Layer.Terrain;
            downMask = 1 << Layer.Terrain | (1 << Layer.Item) | (1 << Layer.Pet) | (1 << Layer.NPC) | (1 << Layer.ItemObstacle) | (1 << Layer.Monster);
            uiMask = 1 << Layer.UI | 1 << Layer.NGUI;
        }

        void Update()
        {
            if (LocalCache.BattleMode == BattleModeEnum.Record)
            {
                return;
            }
            if (NoviceManager.InNovice() == true && NoviceManager.InNoviceWaittingNotify() == false)//waittingnotify，只拦截新手，并且没有完成
            {
                return;
            }
            // Input is polled before the enabled check, so the flags and positions stay current
            // even while dispatch is off.
            OperatorNormal();

            if (!isEnabled || !inOperating)
                return;
            
            // Items get one DRAG on the press carrying direction, hit point and object name, and a
            // RELEASE on the button-up frame; hold frames send nothing here.
            if (layerIndex == Layer.Item || layerIndex == Layer.ItemObstacle)
            {
                if (bMouseDown == true)
                {
                    BattleFacade.GetInstance().DispatchEvent(new BattleEvent(BattleEventEnum.DRAG, moveDir, hitPoint, clickname), FacadeCategoryEnum.Item);
                }
                if (bMouseUp == true)
                {
                    BattleFacade.GetInstance().DispatchEvent(new BattleEvent(BattleEventEnum.RELEASE), FacadeCategoryEnum.Item);
                }
            }
            else if (layerIndex == Layer.Terrain)
            {
                // Terrain sends a DRAG on every operating frame with the current ground point and
                // all three phase flags, so receivers tell press, hold and release apart
                // themselves.
                if (GameControl.Instance.state != GameState.Story)
                {
                    BattleFacade.GetInstance().DispatchEvent(new BattleEvent(BattleEventEnum.DRAG, curPos, bMouseDown, bMouseUp, bMouseHold), FacadeCategoryEnum.Hero, FacadeCategoryEnum.Neutral);
                }
            }
            else if ((layerIndex == Layer.NPC || layerIndex == Layer.Monster))
            {
                if (bMouseDown == true)
                {
                    if (GameControl.Instance.state != GameState.Story)
                    {
                        BattleFacade.GetInstance().DispatchEvent(new BattleEvent(BattleEventEnum.DRAG, clickname), FacadeCategoryEnum.Neutral, FacadeCategoryEnum.Enemy);
                    }
                }
            }
            else if (layerIndex == Layer.Pet)
            {
                if (GameControl.Instance.state != GameState.Story)
                {
                    // Pets can get several events in one frame: a hold frame sends both DRAG and
                    // TOUCH, a release frame both DRAG and RELEASE, a press frame TOUCH only.
                    if (bMouseHold == true || bMouseUp == true)
                    {
                        BattleFacade.GetInstance().DispatchEvent(new BattleEvent(BattleEventEnum.DRAG, curPos, bMouseDown, bMouseUp, bMouseHold), FacadeCategoryEnum.Pet);
                    }
                    if (bMouseDown == true || bMouseHold == true)
                    {
                        BattleFacade.GetInstance().DispatchEvent(new BattleEvent(BattleEventEnum.TOUCH, curPos, bMouseDown, bMouseUp, bMouseHold, deltaPos), FacadeCategoryEnum.Pet);
                    }
                    if (bMouseUp == true)
                    {
                        BattleFacade.GetInstance().DispatchEvent(new BattleEvent(BattleEventEnum.RELEASE, curPos, bMouseDown, bMouseUp, bMouseHold, deltaPos), FacadeCategoryEnum.Pet);
                    }
                }
            }
        }

        private void OperatorNormal()
        {
            if (Input.GetMouseButtonDown(0))
            {
                // UI cameras are checked first, so a press on an interface element is marked as a
                // UI click and never reaches the world raycast below.
                if (UIContainer.Instance.uiCamera != null)
                {
                    ray = UIContainer.Instance.uiCamera.ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(ray, 999f, uiMask.value))
                    {
                        BattleCache.GetInstance().CurrentClickName = "ui";
                        return;
                    }
                }
                if (UIContainer.Instance.nguiCamera != null)
                {
                    ray = UIContainer.Instance.nguiCamera.ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(ray, 999f, uiMask.value))
                    {
                        BattleCache.GetInstance().CurrentClickName = "ui";
                        return;
                    }
                }

                // first is the reference point for moveDir and second is the last frame's cursor
                // for deltaPos; both start at the press point.
                first = Input.mousePosition;
                second = first;
                deltaPos = Input.mousePosition;

                inOperating = false;

                if (Camera.main != null)
                {
                    ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                    RaycastHit[] hits = Physics.RaycastAll(ray, 999f, downMask.value);
                    if (hits.Length > 0)
                    {
                        bool bDead = false;
                        // RaycastAll returns hits in no guaranteed distance order; an Item or NPC
                        // hit anywhere along the ray takes priority over nearer objects, and the
                        // first one found in the array wins.
                        for (int i = 0, imax = hits.Length; i < imax; i++)
                        {
                            if (hits[i].collider.gameObject.layer == Layer.Item || hits[i].collider.gameObject.layer == Layer.NPC)
                            {
                                hit = hits[i];
                                bDead = true;
                                break;
                            }
                        }
                        // Without such a priority hit, the single Raycast picks the nearest
                        // collider on the press layers; a press on nothing leaves inOperating
                        // false, so Update sends nothing until the next press.
                        if ((bDead == false && Physics.Raycast(ray, out hit, 999f, downMask.value)) || bDead == true)
                        {
                            inOperating = true;
                            layerIndex = hit.transform.gameObject.layer;
                            hitPoint = hit.point;

                            clickname = hit.transform.name;
                            BattleCache.GetInstance().CurrentClickName = clickname;

                            bMouseDown = true;
                            bMouseHold = false;
                            bMouseUp = false;

                            moveDir = 0;
                            curPos = hitPoint;
                        }
                    }
                }
            }
            else if (Input.GetMouseButton(0))
            {
                // deltaPos is the screen movement since the previous frame, not since the press.
                deltaPos = Input.mousePosition - second;
                second = Input.mousePosition;
                if (Mathf.Abs(second.y - first.y) > mouseDis)
                {
                    moveDir = second.y > first.y ? 1 : -1;
                }
                else
                {
                    moveDir = 0;
                }

                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // Positions and flags change only while the cursor is over terrain; off it, the
                // previous frame's values, including a still-set press flag, carry over. first
                // moves to the cursor only on a terrain hit, so moveDir is measured from the last
                // such point.
                if (Physics.Raycast(ray, out hit, 999f, movemaskTerrain.value))
                {
                    hitPoint = hit.point;
                    first = second;
                    curPos = hitPoint;

                    bMouseHold = true;
                    bMouseDown = false;
                    bMouseUp = false;
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // inOperating stays true on the release frame so Update still dispatches the
                // release; the next frame without the button clears it.
                moveDir = 0;
                clickname = string.Empty;

                bMouseUp = true;
                bMouseHold = false;
                bMouseDown = false;
            }
            else
            {
                inOperating = false;
            }
        }
    }
}
