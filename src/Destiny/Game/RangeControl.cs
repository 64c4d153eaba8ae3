/*
 * Shows an ability's range marker that fades out and removes itself after a set number of turns.
 * Awake registers it with the game's executor, which calls Execute each turn, and OnDestroy
 * unregisters it. init or initByAbilityID place and size the marker and set its lifetime in turns.
 * Fading and countdown run only once state is 1, set either by init or by a later StartTurn.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

namespace Destiny.Game
{
	public class RangeControl : MonoBehaviour, IExecutable
    {
        private Transform myTransform;
        private int curTurn;
        private int state;
        public MeshRenderer render;
        private float alphaStep;

        private void Awake()
        {
            myTransform = transform;
            GameControl.Instance.CoreExecutor.AddExecutable(this);
            state = 0;
            // Reading render.material gives this renderer its own material copy, so resetting
            // alpha to 1 leaves other renderers alone and every fade starts from opaque.
            if (render != null)
            {
                Color c = render.material.GetColor("_Color");
                c.a = 1;
                render.material.SetColor("_Color", c);
            }
        }

        void OnDestroy()
        {
            if (GameControl.Instance != null)
            {
                GameControl.Instance.CoreExecutor.RemoveExecutable(this);
            }
        }

        public void initByAbilityID(int abilityID, Vector3 pos,bool startTurn = true)
        {
	        AbilitySource source = SourceCache<AbilitySource>.GetSource(abilityID);
			// The range is doubled and scaled by the RangePercent bonus, then halved for init,
			// which doubles it again into the scale. For example, SelectRange 3 with a 20 percent
			// bonus gives 6 × 1.2 = 7.2; init receives 3.6, and the scale becomes 7.2.
			float pRange = source.SelectRange * 2f;
			float percent = DestinyAbilityEnhanceManager.GetValue(DestinyEnhanceType.RangePercent, null);
			pRange *= (1 + percent * 0.01f);
			float pDuration = source.RangeShowTime;
	        init(pos, pRange * 0.5f, pDuration, startTurn);
        }


        public void init(Vector3 pos, float pRange, float pDuration, bool startTurn = true)
        {
			if(startTurn)
				state = 1;
	        // The lifetime is truncated to whole turns. If TurnPerSeconds were 20, a 1.5 s
	        // duration would give 30 turns, and alpha would drop by 1/30 each turn.
	        curTurn = (int)(pDuration * TurnManager.TurnPerSeconds);
            myTransform.position = pos;
            // pRange is used as a radius, so the scale is the diameter.
            myTransform.localScale = Vector3.one * pRange * 2;
            alphaStep = 1f / curTurn;
        }

        public void StartTurn()
        {
            state = 1;
        }

        public bool IsPauseWhenGamePause
        {
            // Always reports true; assignments are ignored.
            get { return true; }
            set { }
        }

        public void Pause()
        {
        }

        public void Execute(int turn)
        {
            if (curTurn > 0)
            {
                //剧情模式没有必要增加伤害范围
                if (GameControl.Instance.state == GameState.Story)
                {
                    curTurn = 0;
                    Destroy(gameObject);
                    return;
                }

                if (state == 1)
                {
                    if (render != null)
                    {
                        Color c = render.material.GetColor("_Color");
                        // Once alpha has reached 0.01 or below, it is set to 0.01 on the next turn
                        // instead of dropping further.
                        if (c.a > 0.01f)
                        {
                            c.a -= alphaStep;
                            render.material.SetColor("_Color", c);
                        }
                        else
                        {
                            c.a = 0.01f;
                            render.material.SetColor("_Color", c);
                        }
                    }

                    // Turns count down only while state is 1, so a marker created without
                    // startTurn stays opaque until StartTurn is called.
                    curTurn--;
                    if (curTurn == 0)
                    {
                        Destroy(gameObject);
                    }
                }
            }
        }

        public void TimeScale(float scale)
        {
        }
    }
}
