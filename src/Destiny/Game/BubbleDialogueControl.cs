using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// A speech bubble over a unit. It follows the unit and goes after ShowTime seconds, or on a
    /// click when it needs one; a bubble of a story step then finishes that step.
    /// </summary>
    public class BubbleDialogueControl : MonoBehaviour
    {
        public delegate void DelegateFinish();

        public event DelegateFinish OnFinish;

        public UILabel lblContent;

        public Camera uiCamera;

        public float ShowTime;

        /// <summary>
        /// The same unit speaks next, so the bubble stays for that line.
        /// </summary>
        public bool SameNext;

        public StoryControl Story;

        public int StoryCurIndex;

        Transform target;
        bool needClick;
        float shownTime;
        bool finished;

        public void SetData(Transform target, string content, int fontSize, int expression)
        {
            this.target = target;
            lblContent.text = content;
            if (fontSize > 0)
            {
                lblContent.fontSize = fontSize;
            }
            shownTime = 0f;
            finished = false;
            Follow();
        }

        public void SetNeedClick(bool needClick)
        {
            this.needClick = needClick;
        }

        public void ForceDestroy()
        {
            Destroy(gameObject);
        }

        void Update()
        {
            Follow();
            shownTime += Time.deltaTime;
            if (!needClick && shownTime >= ShowTime)
            {
                Finish();
            }
        }

        void OnClick()
        {
            if (needClick)
            {
                Finish();
            }
        }

        void Follow()
        {
            if (target != null)
            {
                transform.position = BattleUIHelper.GetUIPosByWorld(target.position, uiCamera);
            }
        }

        void Finish()
        {
            if (finished)
            {
                return;
            }
            finished = true;
            if (Story != null)
            {
                Story.StepFinish(StoryCurIndex);
            }
            if (OnFinish != null)
            {
                OnFinish();
            }
            if (!SameNext)
            {
                Destroy(gameObject);
            }
        }
    }
}
