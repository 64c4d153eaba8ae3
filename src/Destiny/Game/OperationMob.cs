/*
 * Attaches summoned mobs, items or skill range markers to the pointer during a drag and places
 * them when it ends. SetToCore registers it with CoreExecutor, so Execute runs DoPerFrame each
 * turn, while Unity's Update records whether the left button is held. While the button is held,
 * DoPerFrame moves everything attached to the position from GetVec, along with the anchor and
 * range marker. After release it waits for Destiny2Manager.DragEnd and calls AllUnitDragEnd, which
 * places or cancels each unit, hands placed mobs to listSummon and clears the lists. Positions
 * queued by SetPos and a duration set by SetTurn are used by the next AllUnitDragEnd.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    public class OperationMob : MonoBehaviour, IExecutable
    {

        /// <summary>
        /// Farthest the mode 1 drag handle may move from its rest point, in UI-camera world units;
        /// xRate and zRate scale handle offsets against this distance.
        /// </summary>
        private const float maxDistance = 0.114f;

        public List<MobController> listMob;
        private List<BattleItemController> listItem;
        private List<MobController> listSummon;
        private List<Vector3> listPos;
        private AbilityNameShowUI abilityNameShow;

        private Ray ray;
        private RaycastHit hit;

        public Transform OperationAnchor;
        private RangeControl rangeControl;

        public bool FromMessage = false;

        /// <summary>
        /// 0 places by raycasting the pointer onto terrain; 1 moves an on-screen handle whose
        /// offset steers a point near the local gamer's unit.
        /// </summary>
        private int mode;

        private Transform tranRangeMove;
        private Vector3 rangeOriginalPos;
        private float xRate;
        private float zRate;
        /// <summary>
        /// -1 means none; SetTurn stores a duration that AllUnitDragEnd gives to each mob before
        /// resetting it to -1.
        /// </summary>
        private int destDuration = -1;

        /// <summary>
        /// 0 while the left button is held, so the drag follows the pointer; 1 after release, so
        /// placement waits for DragEnd. Update rewrites it each frame and the Set methods reset it
        /// to 0.
        /// </summary>
        private int updateStatus;

        public int Index;

        private void AwakeInit()
        {
            listMob = new List<MobController>();
            listSummon = new List<MobController>();
            listItem = new List<BattleItemController>();
            listPos = new List<Vector3>();

            if (mode == 1)
            {
                Transform tran = BattleUIFactory.CreateBattleUI(BattleUIEnum.UIRangeControl, new Vector3(0f, -385f, 0f), string.Empty);
                tranRangeMove = tran.GetChild(0);
                rangeOriginalPos = tranRangeMove.position;
                // A full forward push adds half a wall row: with WallRowSpace 10, zRate = 5 /
                // 0.114, about 43.9, and 0.114 * 43.9 = 5 on top of the half row GetVec already
                // adds.
                zRate = MapFactory.WallRowSpace * 0.5f / maxDistance;
                // A full sideways push moves x by -FormationLeftStart.
                xRate = (-BattleCache.GetInstance().FormationLeftStart) / (maxDistance);
                // The handle stays hidden until ModeInit shows it when something is attached.
                tranRangeMove.parent.gameObject.SetActive(false);
            }
        }

        public void SetToCore()
        {
            AwakeInit();
            // The lists must exist before the executor calls Execute, since DoPerFrame reads their
            // counts at once.
            GameControl.Instance.CoreExecutor.AddExecutable(this, true);
        }

        void OnDestroy()
        {
            // Skips unregistering when GameControl is already gone at teardown.
            if (GameControl.Instance != null)
            {
                GameControl.Instance.CoreExecutor.RemoveExecutable(this);
            }
        }

        private void ModeInit()
        {
            if (mode == 1)
            {
                tranRangeMove.parent.gameObject.SetActive(true);
            }
        }

        public void SetMob(MobController pMob)
        {
            updateStatus = 0;
            // Takes the mob out of normal control: it leaves CoreExecutor, its category list and
            // the BattleFacade observers, and this object drives it through Drag each turn
            // instead.
            pMob.SetExecuteState(1);
            UnitContainer.Instance.AddSummonDestinyController(pMob.MobModel.SystemUniqueTag, pMob);
            ModeInit();
            BattleSyncManager.LogD("RemoveExecutable :", pMob.MobModel.mobID);
            GameControl.Instance.CoreExecutor.RemoveExecutable(pMob);
            UnitContainer.Instance.RemoveControllerFromCategory(pMob);
            BattleFacade.GetInstance().RemoveObserverFromCategory(pMob, pMob.Category);
            listMob.Add(pMob);
            Index = pMob.OwnerStoneIndex;
            // Only the first mob attached in a drag creates a range marker, and only for a
            // battle-cry ability with SelectRange above 0; red when it targets enemies, green
            // otherwise.
            if (rangeControl == null)
            {
                DestinyOperatorData data = Destiny2Manager.BattleRecordTemp.ArrPara.Data;
                if (data.AbilityID > 0)
                {
                    AbilitySource abilitySource = Destiny.Framework.SourceCache<AbilitySource>.GetSource(data.AbilityID);
                    GameObject rangeParent;
                    float range = abilitySource.SelectRange;

                    if (abilitySource.BattleCry && range > 0f)
                    {
                        if (abilitySource.SelectCamp == SelectTargerCampEnum.Enemy)
                        {
                            rangeParent = BattlePrefabFactory.CreateGo(BattlePrefabEnum.RedRangeAlpha);
                        }
                        else
                        {
                            rangeParent = BattlePrefabFactory.CreateGo(BattlePrefabEnum.GreenRangeAlpha);
                        }
                        rangeControl = rangeParent.GetComponent<RangeControl>();
                        rangeControl.init(pMob.transform.position, range, 0f, true);
                    }
                }
            }
        }

        public void DragSetPos()
        {
            // No manual drag while auto battle runs or TouchCanCast is set.
            if (BattleCache.GetInstance().IsAuto || Destiny2Manager.TouchCanCast)
            {
                return;
            }
            Vector3 pos = GetVec();

            if (!(listMob.Count > 0 && listMob[0] is SkillRangeControl))
            {
                pos = UnitContainer.Instance.GetInBoundaryByDrag(pos);
            }

            int len = listMob.Count;
            for (int i = 0; i < len; i++)
            {
                if (listMob[i] == null)
                {
                    continue;
                }
                //召唤出来的召唤物，不允许再移动
                if (!listMob[i].CheckMobIsCreated())
                {
                    listMob[i].Drag(i, len, pos);
                }
            }
            if (rangeControl != null)
            {
                rangeControl.transform.position = pos;
            }
            if (OperationAnchor != null)
            {
                OperationAnchor.position = pos;
            }

            if (abilityNameShow != null)
            {
                abilityNameShow.SetVec(pos);
            }
        }

        private void ClearSummonDestroy()
        {
        }

        public void SetSkillRange(MobController pMob)
        {
            updateStatus = 0;
            ModeInit();
            Index = pMob.OwnerStoneIndex;
            listMob.Add(pMob);
        }

        public void SetItem(BattleItemController pItem)
        {
            ClearSummonDestroy();
            updateStatus = 0;

            // Items attached mid-drag that did not come from a message are flagged, and
            // AllUnitDragEnd then ends their drag rather than moving them to a queued position.
            if (!Destiny2Manager.DragEnd && !FromMessage)
            {
                pItem.SummonDestroy = true;
            }

            ModeInit();
            listItem.Add(pItem);
            pItem.SetExecuteState(1);

        }

        public void CreateAbilityName(MobController mob, float height)
        {
            // One ability name popup per drag; AllUnitDragEnd destroys it and clears the field.
            if (abilityNameShow != null)
                return;
            DestinyOperatorData data = Destiny2Manager.BattleRecordTemp.ArrPara.Data;
            if (data.AbilityID == 0)
            {
                return;
            }

            if (OperationAnchor != null)
            {
                AbilitySource abilitySource = Destiny.Framework.SourceCache<AbilitySource>.GetSource(data.AbilityID);
                Transform tran = BattleUIFactory.CreateBattleUI(BattleUIEnum.UIAbilityName, Vector3.zero, string.Empty, 1);
                abilityNameShow = tran.GetComponent<AbilityNameShowUI>();
                string str = abilitySource.BriefText;
                // Falls back to Brief when BriefText is empty.
                if (string.IsNullOrEmpty(str))
                {
                    str = abilitySource.Brief;
                }
                // Rarity is shifted down by one, so rarity 1 passes 0.
                abilityNameShow.Init(mob, (int)(data.Data.Rarity) - 1, abilitySource.Name,
                    str, OperationAnchor, height, abilitySource);
            }
        }

        public void SetPos(Vector3 pos)
        {
            // Queues a target position; each AllUnitDragEnd uses only the first and removes it.
            listPos.Add(pos);
        }

        public void SetTurn(int turn)
        {
            destDuration = turn;
        }

        public void AllUnitDragEnd(bool cancel = false)
        {
            if (mode == 1 && tranRangeMove != null && tranRangeMove.parent.gameObject.activeSelf)
            {
                tranRangeMove.parent.gameObject.SetActive(false);
            }

            if (abilityNameShow != null)
            {
                UnityEngine.Object.Destroy(abilityNameShow.gameObject);
                abilityNameShow = null;
            }

            if (rangeControl != null)
            {
                UnityEngine.Object.Destroy(rangeControl.gameObject);
                rangeControl = null;
            }

            bool ishas = false;

            int len = listMob.Count;
            for (int i = 0; i < len; i++)
            {
                if (listMob[i] == null)
                {
                    continue;
                }
                // A pending SetTurn duration restarts each mob's duration count from 0.
                if (destDuration >= 0)
                {
                    listMob[i].CurDuration = 0;
                    listMob[i].DestDuration = destDuration;
                    BattleSyncManager.LogD("Other Summon :", listMob[i].MobModel.mobID, " ", listMob[i].DestDuration);
                }
                // With a queued position, mobs move there and are placed; without one, a cancel
                // ends the drag, and otherwise they are placed where they were dragged.
                // DoNothingController mobs are placed but never join listSummon, so DoSummon is
                // never run for them.
                if (this.listPos.Count > 0)
                {
                    if (!(listMob[i] is DoNothingController))
                    {
                        listMob[i].Drag(i, len, listPos[0]);
                        listSummon.Add(listMob[i]);
                    }
                    listMob[i].SetSummonPos();
                    ishas = true;
                }
                else if (cancel)
                {
                    listMob[i].DragEnd();
                }
                else
                {
                    listMob[i].SetSummonPos();
                    if (!(listMob[i] is DoNothingController))
                    {
                        listSummon.Add(listMob[i]);
                    }
                }
            }

            listMob.Clear();
            destDuration = -1;

            len = listItem.Count;
            for (int i = 0; i < len; i++)
            {
                if (listItem[i] == null)
                {
                    continue;
                }
                if (this.listPos.Count > 0)
                {
                    // With a queued position, flagged items end their drag, multiplayer items from
                    // a message are placed there and FromMessage is cleared after the last one,
                    // and other items are moved there and end their drag.
                    if(listItem[i].SummonDestroy)
                    {
                        listItem[i].DragEnd();
                    }
                    else if (LocalCache.BattleMode == BattleModeEnum.Multiple && this.FromMessage)
                    {
                        listItem[i].Drag(i, len, listPos[0]);
                        listItem[i].SetSummonPos();
                        if (i == len - 1)
                        {
                            BattleSyncManager.Log("FromMessage false");
                            FromMessage = false;
                        }
                        ishas = true;
                    }
                    else
                    {
                        listItem[i].Drag(i, len, listPos[0]);
                        listItem[i].DragEnd();
                        ishas = true;
                    }
                }
                else
                {
                    // Without a queued position every item just ends its drag.
                    listItem[i].DragEnd();
                }
            }

            listItem.Clear();

            // Consumes only the first queued position per call.
            if (listPos.Count > 0)
                listPos.RemoveAt(0);
        }

        private Vector3 GetVec()
        {
            Vector3 pos = Vector3.zero;
            // In mode 0 a ray miss leaves pos at Vector3.zero before bounding.
            if (mode == 0)
            {
                // 创建一条射线，起点是主摄像机，方向是鼠标点击是的方向
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                // 物体射线碰撞验证（摄像机位置，射线方向，碰撞检测距离，射线遮盖层 - 是多个射线碰撞器投射的列表）
                if (Physics.Raycast(ray, out hit, 1000f, 1 << Layer.Terrain))
                {
                    pos = hit.point;
                }
            }
            else
            {
                // Without a handle there is nothing to read, so an unbounded zero is returned.
                if (tranRangeMove == null)
                    return pos;
                Vector3 tranPos = UIContainer.Instance.uiCamera.ScreenToWorldPoint(Input.mousePosition);
                tranPos.z = 0f;
                float dis = Vector3.Distance(tranPos, rangeOriginalPos);
                // Clamps the handle to a circle of radius maxDistance: a pointer 0.2 away is
                // pulled back to 0.114 along the same direction.
                if (dis > maxDistance)
                {
                    Vector3 dir = (tranPos - rangeOriginalPos);
                    Vector3 move = dir.normalized * maxDistance;
                    tranRangeMove.position = rangeOriginalPos + move;
                }
                else
                {
                    tranRangeMove.position = tranPos;
                }
                tranPos = tranRangeMove.position - rangeOriginalPos;
                // The target starts half a row ahead of the local gamer's unit in z, then adds the
                // handle offset scaled by xRate and zRate.
                Vector3 herostg = UnitContainer.Instance.DictDestinyUnit[LocalCache.Gamer.GamerID].transform.position;
                herostg.z += MapFactory.WallRowSpace * 0.5f;
                herostg.x += tranPos.x * xRate;
                herostg.z += tranPos.y * zRate;

                // Keeps the point one unit inside each wall, clamping z and x separately.
                if (herostg.z >= UnitContainer.Instance.transWallTop.position.z)
                {
                    herostg.z = UnitContainer.Instance.transWallTop.position.z - 1f;
                }
                else if (herostg.z <= UnitContainer.Instance.transWallBottom.position.z)
                {
                    herostg.z = UnitContainer.Instance.transWallBottom.position.z + 1f;
                }
                if (herostg.x >= UnitContainer.Instance.transWallRight.position.x)
                {
                    herostg.x = UnitContainer.Instance.transWallRight.position.x - 1f;
                }
                else if (herostg.x <= UnitContainer.Instance.transWallLeft.position.x)
                {
                    herostg.x = UnitContainer.Instance.transWallLeft.position.x + 1f;
                }

                pos = herostg;
            }
            // Skill range markers use GetInBoundary; everything else uses GetInBoundaryByDrag.
            if (listMob.Count > 0 && listMob[0] is SkillRangeControl)
            {
                pos = UnitContainer.Instance.GetInBoundary(pos);
            }
            else
            {
                pos = UnitContainer.Instance.GetInBoundaryByDrag(pos);
            }
            return pos;
        }

        private void DoPerFrame(int turn)
        {
            // Nothing attached or summoning, so there is nothing to do.
            if (listMob.Count == 0 && listItem.Count == 0 && listSummon.Count == 0)
            {
                return;
            }
            // Walks backwards so RemoveAt skips nothing; a summon leaves the list once DoSummon
            // returns true, and this runs even while nothing is dragged.
            for (int i = listSummon.Count - 1; i >= 0; i--)
            {
                if (listSummon[i] != null && listSummon[i].DoSummon(turn))
                {
                    listSummon.RemoveAt(i);
                }
            }

            // Once the drag is no longer out, everything attached is cancelled and the rest of the
            // turn is skipped.
            if (!Destiny2Manager.DragOut)
            {
                AllUnitDragEnd(true);
                return;
            }
            if (updateStatus == 0)
            {
                // TouchCanCast freezes the drag position, but the story check below still runs.
                if (!Destiny2Manager.TouchCanCast)
                {
                    Vector3 pos = GetVec();

                    if (!(listMob.Count > 0 && listMob[0] is SkillRangeControl))
                    {
                        pos = UnitContainer.Instance.GetInBoundaryByDrag(pos);
                    }

                    if (OperationAnchor != null)
                    {
                        OperationAnchor.position = pos;
                    }

                    if (rangeControl != null)
                    {
                        rangeControl.transform.position = pos;
                    }
                    // AbilityDestPos follows the pointer only until the drag ends.
                    if (!Destiny2Manager.DragEnd)
                    {
                        Destiny2Manager.AbilityDestPos = pos;
                    }

                    int len = listMob.Count;
                    for (int i = 0; i < len; i++)
                    {
                        if (listMob[i] == null)
                        {
                            continue;
                        }
                        listMob[i].Drag(i, len, pos);
                    }

                    len = listItem.Count;
                    for (int i = 0; i < len; i++)
                    {
                        if (listItem[i] == null)
                        {
                            continue;
                        }
                        listItem[i].Drag(i, len, pos);
                    }
                }

                // A story starting mid-drag cancels the drag.
                if (GameControl.Instance.state == GameState.Story)
                {
                    AllUnitDragEnd(true);
                }
            }
            else if (updateStatus == 1)
            {
                // After release, placement waits for DragEnd; until then units stay where they
                // were last dragged.
                if (Destiny2Manager.DragEnd)
                {
                    AllUnitDragEnd();
                }
            }
        }

        private void Update()
        {
            // Sampled every rendered frame, while DoPerFrame runs on executor turns and reads the
            // latest value.
            if (Input.GetMouseButton(0))
            {
                updateStatus = 0;
            }
            else
            {
                updateStatus = 1;
            }
        }

        #region IExecutable Members

        private bool pausing = false;
        public bool IsPauseWhenGamePause
        {
            get
            {
                return this.pausing;
            }
            set
            {
                this.pausing = value;
            }
        }

        public void Pause()
        {
        }

        public void Execute(int turn)
        {
            DoPerFrame(turn);
        }

        public void TimeScale(float t)
        {

        }

        #endregion
    }
}
