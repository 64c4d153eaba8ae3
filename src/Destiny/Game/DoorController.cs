/*
 * A door prop whose animations stay frozen until Open or Close plays a clip at normal speed.
 * Destroy hides the door model, starts the particle animator and removes the whole object after 4
 * seconds. Start registers the door with the core executor, the unit container and the battle
 * facade under the Item category, and OnDestroy undoes these registrations. PreLoadSound caches
 * the open and close sounds.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    public class DoorController : BaseController,ISoundPlay
    {
        public Animator psAnimator;
        public Animator animator;
        public Transform DoorFront;

        #region ISoundPlay 成员
        public void PreLoadSound()
        {
            SoundManager sMgr = SoundManager.Instance;
            sMgr.CacheSound((int)GameSoundEnum.SUMMON_DOOR_OPEN);
            sMgr.CacheSound((int)GameSoundEnum.SUMMON_DOOR_CLOSE);
        }
        #endregion

        void Awake()
        {
            // Speed 0 freezes both animators until Open, Close or Destroy set it back to 1.
            psAnimator.speed = 0;
            psAnimator.gameObject.SetActive(false);
            animator.speed = 0;
        }

        public void Open()
        {
            animator.Play("Attack01");
            animator.speed = 1;
        }

        public void Close()
        {
            animator.Play("Attack02");
            animator.speed = 1;
        }

        public void Destroy()
        {
            animator.gameObject.SetActive(false);
            psAnimator.speed = 1;
            psAnimator.gameObject.SetActive(true);
            // This two-argument call is UnityEngine.Object.Destroy with a 4-second delay, not the
            // parameterless Destroy method above.
            Destroy(gameObject, 4);
        }

    	void Start () 
        {
            name = Utils.getGUID();

            Category = FacadeCategoryEnum.Item;
            GameControl.Instance.CoreExecutor.AddExecutable(this,false);
            UnitContainer.Instance.AddControllerToCategory(this, Category, 0, string.Empty, string.Empty);
            BattleFacade.GetInstance().AddObserverToCategory(this, Category);
        }



        void OnDestroy()
        {
            // GameControl may already be gone during scene teardown, so the executor is only
            // unregistered when it still exists.
            if (GameControl.Instance != null)
            {
                GameControl.Instance.CoreExecutor.RemoveExecutable(this);
            }
            UnitContainer.Instance.RemoveControllerFromCategory(this, true);
            BattleFacade.GetInstance().RemoveObserverFromCategory(this, Category);
        }
    }
}
