/*
 * Guides the player toward this object. When the object is on the current map and on screen, an
 * anchor marker is shown above its Head child. When it is off screen, a direction arrow points to
 * it. When it is on another map, the same marker and arrow are applied to a teleporter found by
 * GetTeleporter. The arrow exists only between CreateTran and DisposeTran, and SetDirection, run
 * on each Update unless the screen is black, acts only while it exists. Only the controller that
 * set a teleporter's shown-direction flag places marker and arrow for that teleporter.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    public class DirectionTagControl : MonoBehaviour
    {
        Transform directionTran;
        Transform transAnchorPoint;
        TeleporterClickController teleCache;
        TeleporterClickController teleLast;
        Transform myTransform;
        float halfHeight;
        int lastMapIndex;
        int MapIndex;
        Transform head;
        public int NpcID;
        UISprite headSprite;

        void Awake()
        {
            myTransform = transform;
            halfHeight = 667f;
            head = ModelHelper.FindChindTransformByName(myTransform, "Head");
            Vector3 pos = head.position;
            // The marker is created once here and reused; it is only hidden until OnDestroy
            // destroys it.
            transAnchorPoint = BattleUIFactory.CreateBattleUI(BattleUIEnum.AnchorPoint, pos);
            transAnchorPoint.gameObject.SetActive(false);
        }

        public void SetMapIndex(int index)
        {
            MapIndex = index;
        }

        public void SetUISprite(UISprite head)
        {
            headSprite = head;
        }

        public void DisposeDirection()
        {
            if (directionTran == null) return;
            DisposeTran();
        }

        void DisposeTran()
        {
            BattleUIFactory.Dispose(directionTran);
            directionTran = null;
            DisposeAnchorPoint();
        }

        /// <summary>
        /// Returns true when a direction is already shown elsewhere (hasDirection) or this NPC is
        /// being guided; in the guided case the arrow is created if missing. Passing a true result
        /// into further calls makes them drop their own arrows. An NpcID of 0 or below never
        /// creates an arrow here and returns false.
        /// </summary>
        public bool CreateNPCDirection(bool hasDirection)
        {
            if (hasDirection)
            {
                if (directionTran != null) DisposeTran();
                return true;
            }

            if (NpcID > 0)
            {
                if (DirectionManager.IsNPCGuiding(NpcID))
                {
                    if (directionTran == null) CreateTran();
                    return true;
                }
                else
                {
                    if (directionTran != null) DisposeTran();
                }
            }
            return false;
        }

        public void CreateDirection()
        {
            if (directionTran != null) return;
            CreateTran();
        }

        void CreateTran()
        {
            // Created at the origin and positioned at once by SetDirection rather than waiting for
            // the next Update.
            directionTran = BattleUIFactory.CreateBattleUI(BattleUIEnum.Direction, Vector3.zero);
            SetDirection();
        }

        void DisposeAnchorPoint()
        {
            // Releases this controller's claim on a teleporter so another controller can use it,
            // forgets the cached route and hides the marker.
            teleCache = null;
            if (teleLast != null)
            {
                teleLast.SetShownDirection(false);
                teleLast = null;
            }
            if (transAnchorPoint != null)
            {
                transAnchorPoint.gameObject.SetActive(false);
            }
        }

        void Update()
        {
            if (BattleCache.GetInstance().BlackScreen)
                return;

            SetDirection();
        }

        void SetDirection()
        {
            if (directionTran == null)
                return;
            if (!LocalCache.Gamer.HasCreated)
                return;

            if (BattleHelper.IsShowNGUI() == false)
            {
                if (directionTran.gameObject.activeSelf) directionTran.gameObject.SetActive(false);
                return;
            }

            // MapIndex -1 treats the target as being on whatever map is loaded.
            if (BattleCache.GetInstance().curMapIndex == MapIndex || MapIndex == -1)
            {
                if (BattleHelper.CheckInScreen(myTransform.position, 0, 200))
                {
                    if (NpcID == 0)
                    {
                        Vector3 pos = head.position;
                        transAnchorPoint.position = BattleUIHelper.GetUIPosByWorld(pos);
                        if (!transAnchorPoint.gameObject.activeSelf) transAnchorPoint.gameObject.SetActive(true);
                    }

                    if (headSprite != null)
                    {
                        //挑战副本任务
                        if (headSprite.spriteName == "fight" 
                            || headSprite.spriteName == "Copy"
                            || headSprite.spriteName == "transfer")
                        {
                            Vector3 pos = head.position;
                            pos.y += 4;
                            transAnchorPoint.position = BattleUIHelper.GetUIPosByWorld(pos);
                            if (!transAnchorPoint.gameObject.activeSelf) transAnchorPoint.gameObject.SetActive(true);
                        }
                    }

                    if (directionTran.gameObject.activeSelf) directionTran.gameObject.SetActive(false);
                }
                else
                {
                    // Off screen, an NpcID 0 target also releases any teleporter claim and cached
                    // route, while an NPC only hides its marker.
                    if (NpcID == 0) DisposeAnchorPoint();
                    else if (transAnchorPoint.gameObject.activeSelf) transAnchorPoint.gameObject.SetActive(false);

                    BattleHelper.SetHeroAnchorDirectionPos(myTransform.position, directionTran, halfHeight);
                    if (!directionTran.gameObject.activeSelf) directionTran.gameObject.SetActive(true);
                }
            }
            else
            {
                // The route is looked up the first time, and again whenever the current map
                // differs from lastMapIndex. A new route releases a previously claimed teleporter
                // if it differs.
                if (teleCache == null)
                {
                    teleCache = GetTeleporter(MapIndex, 0);
                }
                else if (BattleCache.GetInstance().curMapIndex != lastMapIndex)
                {
                    teleCache = GetTeleporter(MapIndex, 0);
                    if (teleLast != null && teleLast != teleCache)
                    {
                        teleLast.SetShownDirection(false);
                        teleLast = null;
                    }
                    lastMapIndex = BattleCache.GetInstance().curMapIndex;
                }

                if (teleCache != null)
                {
                    // Claims the teleporter only if it is not marked yet. A teleporter already
                    // marked by another controller leaves teleLast unchanged, so the block below
                    // is skipped and this controller's marker and arrow keep their previous state.
                    if (teleCache.CheckShownDirection() == false)
                    {
                        teleLast = teleCache;
                        teleCache.SetShownDirection(true);
                    }

                    if (teleLast == teleCache)
                    {
                        if (BattleHelper.CheckInScreen(teleCache.transform.position, 0, 200))
                        {
                            Vector3 pos = teleCache.transform.position;
                            pos.y += 2;//传送门半身像的高度
                            transAnchorPoint.position = BattleUIHelper.GetUIPosByWorld(pos);
                            if (!transAnchorPoint.gameObject.activeSelf) transAnchorPoint.gameObject.SetActive(true);
                            if (directionTran.gameObject.activeSelf) directionTran.gameObject.SetActive(false);
                        }
                        else
                        {
                            if (transAnchorPoint.gameObject.activeSelf) transAnchorPoint.gameObject.SetActive(false);

                            BattleHelper.SetHeroAnchorDirectionPos(teleCache.transform.position, directionTran, halfHeight);
                            if (!directionTran.gameObject.activeSelf) directionTran.gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    if (transAnchorPoint.gameObject.activeSelf) transAnchorPoint.gameObject.SetActive(false);
                    if (directionTran.gameObject.activeSelf) directionTran.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Depth-first search over DicMapIndexToTeleporterFrom. It takes the list stored under
        /// index and returns the first teleporter whose MapIndex equals the current map; otherwise
        /// it recurses on each entry's ToMapIndex. The first match in list order wins, not the
        /// shortest chain.
        /// </summary>
        TeleporterClickController GetTeleporter(int index, int depth)
        {
            if (BattleCache.GetInstance().TeleporterActive == false) return null;

            depth++;

            if (BattleCache.GetInstance().DicMapIndexToTeleporterFrom.ContainsKey(index))
            {
                TeleporterClickController teleporter = null;

                List<TeleporterClickController> tempTeleporters = BattleCache.GetInstance().DicMapIndexToTeleporterFrom[index];
                int tLen = tempTeleporters.Count;
                for (int i = 0; i < tLen; i++)
                {
                    if (tempTeleporters[i].MapIndex == BattleCache.GetInstance().curMapIndex)
                    {
                        return tempTeleporters[i];
                    }
                    else
                    {
                        // When called with depth 0, recursion stops at the fourth level. There,
                        // the first entry that does not match the current map ends the search with
                        // null, without trying later entries.
                        if (depth < 4)
                        {
                            teleporter = GetTeleporter(tempTeleporters[i].ToMapIndex, depth);
                            if (teleporter != null)
                            {
                                return teleporter;
                            }
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
                return teleporter;
            }
            return null;
        }

        void OnDestroy()
        {
            // The marker is destroyed and nulled first, so DisposeAnchorPoint, reached through
            // DisposeTran, skips hiding it.
            if (transAnchorPoint != null)
            {
                Destroy(transAnchorPoint.gameObject);
                transAnchorPoint = null;
            }
            DisposeTran();
        }
    }
}
