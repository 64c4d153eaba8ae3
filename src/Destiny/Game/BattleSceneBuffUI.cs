/*
 * Shows the battle's scene buff as an icon and name, with a tip panel holding its details while
 * the button is held down. Setup waits in FixedUpdate until GameControl reports that loading has
 * finished, and then Init runs once. If BattleCache has no scene buff, the whole object is hidden
 * and the outer table is repositioned.
 */
using Destiny.Game;
using UnityEngine;

namespace Destiny.Game
{
    public class BattleSceneBuffUI : MonoBehaviour
    {
        public GameObject Tip;

        public UILabel Title;

        public UILabel Desc;

        private UISprite SpriteScene;

        public UILabel LblScene;

        private ButtonBase btn;

        private bool isDown;

        public UITable tableOuter;

        private bool isInited;

        private void Awake()
        {
            btn = GetComponent<ButtonBase>();
            SpriteScene = GetComponent<UISprite>();
            btn.PressFunc = OnClickBtn;
            isInited = false;
            Title.text = string.Empty;
            Desc.text = string.Empty;
        }

        private void Init()
        {
            isInited = true;

            if (BattleCache.GetInstance().BattleSceneBuff == null)
            {
                gameObject.SetActive(false);
                if (tableOuter != null)
                {
                    tableOuter.Reposition();
                }

                return;
            }

            UIHelper.SetIcon(SpriteScene, BattleCache.GetInstance().BattleSceneBuff.Icon);
            LblScene.text = BattleCache.GetInstance().BattleSceneBuff.Name;
        }

        private void FixedUpdate()
        {
            if (!GameControl.Instance.LoadFinished)
            {
                return;
            }

            if (!isInited)
            {
                Init();
            }
        }

        private void OnClickBtn(bool pDown)
        {
            if (BattleCache.GetInstance().BattleSceneBuff == null)
            {
                return;
            }

            // Press shows the tip and release hides it. The visibility checks avoid redundant
            // SetActive calls.
            isDown = pDown;
            if (isDown)
            {
                if (!Tip.activeSelf)
                {
                    Tip.SetActive(true);

                    // An empty title marks the tip as not yet filled, so its texts are only set on
                    // the first press. BriefText is preferred, with Brief as the fallback when it
                    // is null or empty.
                    if (Title.text == string.Empty)
                    {
                        Title.text = BattleCache.GetInstance().BattleSceneBuff.Name;

                        string d = BattleCache.GetInstance().BattleSceneBuff.BriefText;
                        if (string.IsNullOrEmpty(d))
                        {
                            d = BattleCache.GetInstance().BattleSceneBuff.Brief;
                        }

                        Desc.text = d;
                    }
                }
            }
            else
            {
                if (Tip.activeSelf)
                {
                    Tip.SetActive(false);
                }
            }
        }
    }
}
