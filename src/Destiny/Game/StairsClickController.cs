/*
 * Makes an object clickable once a special-rule counter is reached. Start registers it as an Item
 * observer and creates a hidden anchor-point UI. Once BattleCache.SpecialRuleCount reaches
 * specialRule, Update enables clicking and shows the anchor at the object's screen position. The
 * first DRAG event naming this object then hides the anchor and sets RuleCorrectCount to 1.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    public class StairsClickController : MonoBehaviour, IObserver<BattleEvent>
    {
        public int specialRule;

        private bool hasClicked;

        private bool canClick;

        private GameObject goPoint;

        //关联的物体世界坐标点
        private Vector3 vecDest;

        void Start()
        {
            vecDest = transform.position;

            BattleFacade.GetInstance().AddObserverToCategory(this, FacadeCategoryEnum.Item);

            goPoint = AssetBundleLoader.getInstance().CreateGameObject("Region1/Battle/UI/AnchorPoint", 0, 0, 0);
            goPoint.transform.parent = UIContainer.Instance.UIRoot.transform;
            goPoint.transform.localScale = Vector3.one;

            goPoint.SetActive(false);
        }

        void Update()
        {
            // This runs only until clicking is enabled, so the anchor position is computed once
            // and does not follow the camera afterwards.
            if (!hasClicked && !canClick)
            {
                // Uses greater-or-equal, so a counter that passes specialRule still enables the
                // click.
                if (BattleCache.GetInstance().SpecialRuleCount >= specialRule)
                {
                    canClick = true;
                    goPoint.SetActive(true);

                    if (goPoint.activeSelf)
                    {
                        goPoint.transform.position = BattleUIHelper.GetUIPosByWorld(vecDest);
                    }
                }
            }
        }

        public bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evet)
        {
            if (!canClick)
            {
                return true;
            }

            if (hasClicked)
            {
                return true;
            }

            if (evet.eventName == BattleEventEnum.DRAG)
            {
                // args[2] must equal this GameObject's name.
                if ((string)evet.args[2] != name)
                    return true;

                hasClicked = true;

                goPoint.SetActive(false);

                // The count is set to 1, not incremented.
                BattleCache.GetInstance().RuleCorrectCount = 1;
            }

            return true;
        }
    }
}
