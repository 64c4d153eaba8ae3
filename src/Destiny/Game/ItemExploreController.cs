/*
 * A clickable explore item. DoClick shows a focus ring and, on the first click, caches every hero
 * controller. On each later turn while the item is clicked, HeroMove passes the item's position to
 * the heroes until one comes within Radius plus its own model radius. That hero then faces the
 * item, all heroes are given their own positions, and SwithFunction runs the explore once per
 * click. When the item is not clicked, a visible ring is hidden once no hero is within 3 units of
 * contact or something other than the plane, the UI or this item is clicked.
 */
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    public class ItemExploreController : ClickBaseController
    {
        protected List<ExploreSource> listExplore;
        private bool isNearBy;
        private List<HeroController> listMob;
        private bool hasClicked;
        public float Radius;
        private bool isExplore;
        private GameObject goFocus;

        protected override void AwakeInit()
        {
            base.AwakeInit();
            listExplore = new List<ExploreSource>();
            isExplore = false;
            // Radius is divided by the item's x scale, so an item scaled by 2 with Radius 4 passes
            // 2.
            goFocus = MobControllerHelper.AddChooseEffect(transform, 0, Radius / transform.localScale.x);
            goFocus.SetActive(false);
        }


        public void CreateFocusEffect()
        {
            // A Radius of zero or less leaves the existing ring untouched.
            if (Radius > 0)
            {
                if (goFocus != null)
                {
                    AssetFactory.Despawn(goFocus);
                    goFocus = null;
                }
                goFocus = MobControllerHelper.AddChooseEffect(transform, 0, Radius / transform.localScale.x);
                goFocus.SetActive(false);
            }
        }

        public void SetExplore(int exploreID)
        {
            ExploreSource exploreSource = Destiny.Framework.SourceCache<ExploreSource>.GetSource(exploreID);
            if (exploreSource != null)
            {
                listExplore.Add(exploreSource);
            }
            isNearBy = true;
        }

        public bool CheckExplore(ExploreType type)
        {
            return ExploreManager.ProcessExplore(listExplore, true, type, false, null, string.Empty, null);
        }
        #region 父类方法
        protected override void DoClick()
        {
            hasClicked = true;
            // Each click restarts the approach and allows the explore to run again once a hero
            // arrives.
            isNearBy = false;
            isExplore = false;
            goFocus.SetActive(true);
            // The hero list is built only on the first click, so heroes added to the container
            // later are not in it.
            if (listMob == null)
            {
                List<BaseController> listBC = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero);
                listMob = new List<HeroController>();
                listBC.ForEach(a =>
                {
                    listMob.Add(a as HeroController);
                });
            }
        }

        protected override void Do(int turn)
        {
            if (this == null)
            {
                return;
            }
            base.Do(turn);
            // Clicking anything else cancels a pending approach.
            if (BattleCache.GetInstance().CurrentClickName != name)
            {
                hasClicked = false;
            }

            if (hasClicked)
            {
                HeroMove();
                if (isNearBy)
                {
                    goFocus.SetActive(true);
                    SwithFunction();
                    // The arrival is handled on this turn only, and the click is consumed.
                    hasClicked = false;
                }
            }
            else
            {
                if (goFocus.activeSelf)
                {
                    // Clicks on the plane or the UI keep the ring visible as long as a hero stays
                    // nearby.
                    if (!CheckNearBy() || (BattleCache.GetInstance().CurrentClickName != "Plane"
                        && BattleCache.GetInstance().CurrentClickName != "ui"
                        && BattleCache.GetInstance().CurrentClickName != name))
                    {
                        isNearBy = false;
                        goFocus.SetActive(false);
                    }
                }
            }
        }
        #endregion

        protected virtual void SwithFunction()
        {
            if (!isExplore)
            {
                ExploreManager.ProcessExplore(listExplore, false, ExploreType.ChooseDialogue, true, null, string.Empty, null);
                isExplore = true;
            }
        }


        #region 英雄围绕目标
        private void HeroMove()
        {
            if (isNearBy)
            {
                // Once a hero has arrived, only the first hero in the list is turned toward the
                // item.
                listMob[0].TurnImmediately(myTransform.position - listMob[0].transform.position);
            }
            else
            {
                int heroCount = listMob.Count;
                for (int i = 0; i < heroCount; i++)
                {
                    // The gap is distance minus hero radius minus Radius: with distance 5, hero
                    // radius 1 and Radius 3 it is 1, which is not yet in contact. The loop stops
                    // at the first hero in contact, so heroes after that one get no target in this
                    // pass.
                    if ((Vector3.Distance(listMob[i].transform.position, myTransform.position) - listMob[i].MobModel.radius - Radius) <= 0)
                    {
                        isNearBy = true;
                        listMob[i].TurnImmediately(myTransform.position - listMob[i].transform.position);
                        break;
                    }
                    else
                    {
                        listMob[i].SetTouchVecOutside(myTransform.position);
                    }
                }
                if (isNearBy)
                {
                    // Giving each hero its own position as the target stops the group once any one
                    // hero has arrived.
                    for (int i = 0; i < heroCount; i++)
                    {
                        listMob[i].SetTouchVecOutside(listMob[i].transform.position);
                    }
                }
            }
        }

        protected bool CheckNearBy()
        {
            bool ret = false;
            int heroCount = listMob.Count;
            for (int i = 0; i < heroCount; i++)
            {
                // A 3-unit margin beyond contact keeps the ring from flickering off as soon as the
                // heroes move slightly away.
                if ((Vector3.Distance(listMob[i].transform.position, myTransform.position) - listMob[i].MobModel.radius - Radius) <= 3f)
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }
        #endregion
    }
}
