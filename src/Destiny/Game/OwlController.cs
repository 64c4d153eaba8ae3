/*
 * Shows an owl that follows a target mob while it carries status 504. Awake makes its material
 * transparent and registers it with the CoreExecutor. SetTarget starts a fade-in. Each executor
 * turn then runs a small state machine: fade in, then watch for the status, then fade out and
 * destroy. After the state step the owl's position is copied from the target on every turn.
 */
using UnityEngine;
using Destiny.Core;

namespace Destiny.Game
{
    public class OwlController : MonoBehaviour, IExecutable
    {
        /// <summary>
        /// The status the target must keep; once the target's StatusList lacks it, the fade-out
        /// starts.
        /// </summary>
        const int statusid = 504;
        Transform myTransform;
        MobController target;
        /// <summary>
        /// 0 watches the target's status, 1 fades out and 2 fades in, as dispatched in DoPerFrame.
        /// </summary>
        int state = 0;
        /// <summary>
        /// Set by Die because Unity defers Destroy until the end of the frame; Execute uses it to
        /// stop acting before then.
        /// </summary>
        bool dying;

        Material mat;
        Color originalOutlineColor;
        Color originalMainColor;
        Color outlineColor;
        Color mainColor;
        bool pausing = true;

        void Awake()
        {
            myTransform = transform;
            GameControl.Instance.CoreExecutor.AddExecutable(this);
            
            SkinnedMeshRenderer skinnedMeshRenderer = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
            mat = skinnedMeshRenderer.material;
            if (mat.HasProperty("_Color"))
            {
                originalMainColor = mat.GetColor("_Color");
                // Both alphas start at 0, so the fade-in begins from invisible.
                originalMainColor.a = 0;
                mat.SetColor("_Color",originalMainColor);
            }
            if (mat.HasProperty("_OutlineColor"))
            {
                originalOutlineColor = mat.GetColor("_OutlineColor");
                originalOutlineColor.a = 0;
                mat.SetColor("_OutlineColor",originalOutlineColor);
            }
            // If a property is absent, its color stays at its default of all zeros.
            outlineColor = originalOutlineColor;
            mainColor = originalMainColor;
        }

        void OnDestroy()
        {
            if (GameControl.Instance != null)
            {
                GameControl.Instance.CoreExecutor.RemoveExecutable(this);
            }
        }

        public void SetTarget(MobController pTarget)
        {
            // A null target destroys the owl at once.
            if (pTarget == null)
            {
                Die();
                return;
            }
            state = 2;
            target = pTarget;
            myTransform.position = target.transform.position;
            // Owls on enemies are turned 180 degrees around Y.
            if(target.Category==FacadeCategoryEnum.Enemy)
                myTransform.eulerAngles = new Vector3(0, 180, 0);
            else
                myTransform.eulerAngles = Vector3.zero;
        }

        void Die()
        {
            Destroy(gameObject);
            dying = true;
        }

        void CheckStatus()
        {
            bool hasStatus = false;
            for (int i = 0, imax = target.StatusList.Count; i < imax; i++)
            {
                if (target.StatusList[i].StatusID == statusid)
                {
                    hasStatus = true;
                    break;
                }
            }
            if (!hasStatus)
            {
                state = 1;
            }
        }

        void FadeIn()
        {
            // A step of 0.03 per turn: from 0 it takes 34 turns (1.02), which is then clamped to
            // 1.
            outlineColor.a += 0.03f;
            mainColor.a += 0.03f;
            // Only the main alpha is tested; the outline alpha moves in step with it and is
            // clamped with it.
            if (mainColor.a >= 1)
            {
                mainColor.a = 1;
                outlineColor.a = 1;
                state = 0;
            }
            SetColor();
        }
        void FadeOut()
        {
            outlineColor.a -= 0.03f;
            mainColor.a -= 0.03f;
            // Die is called here, and SetColor still writes the zero alpha on this turn.
            if (mainColor.a <= 0)
            {
                mainColor.a = 0;
                outlineColor.a = 0;
                Die();
            }
            SetColor();
        }
        void SetColor()
        {
            if (mat.HasProperty("_Color"))
            {
                mat.SetColor("_Color", mainColor);
            }
            if (mat.HasProperty("_OutlineColor"))
            {
                mat.SetColor("_OutlineColor", outlineColor);
            }
        }
        void SetPos()
        {
            myTransform.position = target.transform.position;
        }

        void DoPerFrame()
        {
            // Covers a target that was destroyed after SetTarget.
            if (target == null)
            {
                Die();
                return;
            }
            switch (state)
            {
                case 0: //normal
                    CheckStatus();
                    break;
                case 1: //fade out
                    FadeOut();
                    break;
                case 2: //fade in
                    FadeIn();
                    break;
            }
            // Runs after every state, so the owl keeps tracking the target while it fades.
            SetPos();
        }

        public bool IsPauseWhenGamePause
        {
            set
            {
                pausing = value;
            }
            get
            {
                return pausing;
            }
        }

        public void Pause()
        {
        }
        
        /// <summary>
        /// Does nothing once Die has run, even though the object still exists until the end of the
        /// frame.
        /// </summary>
        public void Execute(int turn)
        {
            if (dying)
                return;
            DoPerFrame();
        }
        
        public virtual void TimeScale(float t)
        {
        }

    }
}
