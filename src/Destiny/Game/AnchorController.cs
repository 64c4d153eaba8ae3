/*
 * Keeps an anchor transform positioned relative to the hero group on every turn. Execute calls
 * SetPos, which rebuilds the hero list through GetHeros and then scans the living, created heroes.
 * In formation 1 the anchor follows the hero with the lowest world z and is then pushed further
 * toward negative z by a row offset; in formation 2 it snaps to the hero at a middle index. MaxPos
 * and MinPos keep the z extent of the group, and Speed copies the nav speed of the lowest-z hero
 * in formation 1. The formation number is read from BattleCache on each pass, so it can change
 * between turns.
 */
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;
 
namespace Destiny.Game
{
    public class AnchorController : MonoBehaviour, IExecutable
    {
        [HideInInspector]
        public Vector3 anchorVec;
        [HideInInspector]
        public float offsetZ;

        /// <summary>
        /// Rebuilt by GetHeros on every SetPos call and left holding only HeroController instances,
        /// which is what lets the later casts succeed.
        /// </summary>
        private List<BaseController> listHeros;

        /// <summary>
        /// Within this class it is written only by FindAnchorTargetHero, which starts it at 999 and
        /// lowers it to the smallest hero offset z.
        /// </summary>
        public float maxOffsetPosZ = 0f;

        public Transform myTransform;

        /// <summary>
        /// Largest and smallest hero z seen in the last SetPos pass; in formation 1 MinPos is
        /// finally overwritten with the shifted anchor z.
        /// </summary>
        public float MaxPos;

        public float MinPos;

        /// <summary>
        /// Counts heroes that passed the living and created checks in the current pass, so the
        /// first such hero seeds MaxPos and MinPos.
        /// </summary>
        private int index = 0;
        private float tmpZ;
        private HeroController targetMobController;
        private HeroController tmpMobController;

        [HideInInspector]
        public float Speed;

        /// <summary>
        /// Zero-based position, among the heroes counted by index, of the hero whose position
        /// becomes the anchor in formation 2.
        /// </summary>
        private int formation2Index;
        /// <summary>
        /// Attack range of the hero currently defining MinPos in formation 1; it selects the row
        /// used for the final z shift.
        /// </summary>
        private int atkRange;

        private int curMoveDir = 1;

        void Awake()
        {
            myTransform = transform;
        }

        /// <summary>
        /// 抓取
        /// </summary>
        public void GetHeros()
        {
            // Battle mode 0 also gathers neutral units; any other mode gathers heroes only.
            if (BattleCache.GetInstance().BattleMode == 0)
            {
                listHeros = UnitContainer.Instance.GetControllerFromCategorys(new List<FacadeCategoryEnum>(){
                    FacadeCategoryEnum.Hero,
                    FacadeCategoryEnum.Neutral,
                },false);
            }
            else
            {
                listHeros = UnitContainer.Instance.GetControllerFromCategorys(new List<FacadeCategoryEnum>(){
                    FacadeCategoryEnum.Hero,
                }, false);
            }

            int n = listHeros.Count;
            // Walking backwards lets RemoveAt drop entries without skipping the element that
            // slides into the freed slot.
            for (int i = n - 1; i >= 0; i--)
            {
                if (listHeros[i] as HeroController == null)
                {
                    listHeros.RemoveAt(i);
                }
            }
            // The division is on integers, so 5 heroes give 5/2 = 2, minus 1 = index 1; 0 or 1
            // hero gives -1, which the next line clamps to 0.
            formation2Index = Mathf.FloorToInt(listHeros.Count / 2) - 1;
            formation2Index = Mathf.Max(0, formation2Index);
        }

        /// <summary>
        /// 寻找锚点英雄
        /// </summary>
        private void FindAnchorTargetHero()
        {
            //寻找离z负方向最远的英雄
            switch (BattleCache.GetInstance().moveFormation)
            {
                // Both formations pick the living hero with the lowest offsetPos.z; because the
                // search starts at 999, a hero is picked only if its offset is below 999.
                case 1:
                case 2:
                    maxOffsetPosZ = 999f;
                    for (int i = 0; i < listHeros.Count; i++)
                    {
                        if (listHeros[i] != null)
                        {
                            // The cast holds because GetHeros removed every entry that is not a
                            // HeroController.
                            tmpMobController = (HeroController)listHeros[i];
                            //排除死掉的英雄，不能做为锚点
                            if (tmpMobController.State == MobActionState.Die || tmpMobController.State == MobActionState.Destroy)
                            {
                                continue;
                            }
                            offsetZ = tmpMobController.offsetPos.z;
                            if (offsetZ < maxOffsetPosZ)
                            {
                                maxOffsetPosZ = offsetZ;
                                targetMobController = tmpMobController;
                            }
                        }
                    }
                    break;
            }
        }

        public void SetMoveDir(int moveDir)
        {
            curMoveDir = moveDir;
        }

        private bool _pause = true;

        public bool IsPauseWhenGamePause
        {
            get { return _pause; }
            set { _pause = value; }
        }

        public void Pause()
        {
        }

        public void TimeScale(float t)
        {
        }

        /// <summary>
        /// 执行
        /// </summary>
        public void Execute(int turn)
        {
            SetPos();
        }

        /// <summary>
        /// Moves myTransform directly, so Awake must already have cached it.
        /// </summary>
        public void SetPos()
        {
            GetHeros();
            index = 0;
            int moveDir = 1;
            // Set only by formation 1, so the row shift at the end never applies in formation 2.
            bool isSetAnchorPos = false;
            for (int i = 0; i < listHeros.Count; i++)
            {
                if (listHeros[i] != null)
                {
                    tmpMobController = (HeroController)listHeros[i];
                    //排除死掉和未创建的英雄，不能做为锚点
                    if (tmpMobController.State == MobActionState.Die || tmpMobController.State == MobActionState.Destroy || !tmpMobController.CheckMobIsCreated())
                    {
                        // Skipped heroes do not advance index, so positions in formation 2 count
                        // only living, created heroes, while formation2Index was derived from the
                        // whole list; if too few qualify, the anchor keeps its previous position.
                        continue;
                    }
                    moveDir = tmpMobController.curMoveDir;
                    switch (BattleCache.GetInstance().moveFormation)
                    {
                        // Formation 1: the anchor follows the hero with the lowest world z, and
                        // that hero's attack range and nav speed are recorded.
                        case 1:
                            if (index == 0)
                            {
                                MaxPos = tmpMobController.transform.position.z;
                                MinPos = MaxPos;
                                atkRange = tmpMobController.MobModel.GetAttribute(AttributeType.AttackRange);
                                anchorVec.z = MinPos;
                                // x is always 0, since the map index is multiplied by 0f.
                                anchorVec.x = 0f*BattleCache.GetInstance().curMapIndex;

                                myTransform.position = anchorVec;
                                Speed = tmpMobController.nav.speed;
                                isSetAnchorPos = true;
                            }
                            else
                            {
                                tmpZ = tmpMobController.transform.position.z;
                                // Max and min start out equal, so a new z can raise the maximum or
                                // lower the minimum but never both, and the else-if loses nothing.
                                if (tmpZ > MaxPos)
                                {
                                    MaxPos = tmpZ;
                                }
                                else if (tmpZ < MinPos)
                                {
                                    MinPos = tmpZ;
                                    atkRange = tmpMobController.MobModel.GetAttribute(AttributeType.AttackRange);
                                    anchorVec.z = MinPos;
                                    anchorVec.x = 0f*BattleCache.GetInstance().curMapIndex;

                                    myTransform.position = anchorVec;
                                    Speed = tmpMobController.nav.speed;
                                }
                            }
                            break;
                        // Formation 2 still tracks the z extent but moves the anchor to the full
                        // position, x and y included, of the hero at formation2Index.
                        case 2:
                            if (index == 0)
                            {
                                MaxPos = tmpMobController.transform.position.z;
                                MinPos = MaxPos;
                            }
                            else
                            {
                                tmpZ = tmpMobController.transform.position.z;
                                if (tmpZ > MaxPos)
                                {
                                    MaxPos = tmpZ;
                                }
                                else if (tmpZ < MinPos)
                                {
                                    MinPos = tmpZ;
                                }
                            }
                            if (index == formation2Index)
                            {
                                anchorVec = tmpMobController.transform.position;
                                myTransform.position = anchorVec;
                            }
                            break;
                    }
                    index++;
                }
            }
            // Moves the anchor 3.5 units further toward negative z per formation row, with row 2
            // treated like row 1; for example, MinPos 10 and row 1 give anchor z 6.5, and MinPos
            // then becomes 6.5.
            if (isSetAnchorPos && listHeros.Count > 0 && BattleCache.GetInstance().moveFormation == 1)
            {
                int row = BattleHelper.GetFormationRow(atkRange);
                if (row == 2)
                {
                    row = 1;
                }
                anchorVec.z -= row * 3.5f;
                MinPos = anchorVec.z;
                myTransform.position = anchorVec;
            }
        }
    }
}
