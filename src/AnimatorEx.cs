/*
 * Steps a Unity Animator through named clip states by counting frames itself, and fires configured
 * events and effects along the way. An external tick drives it: Execute calls UpdateManual, which
 * calls UpdateAnimator. Play resets the counters, collects the repeat segments for the new state
 * and despawns persistent effects that end on that state. It then either cross-fades to the state
 * or jumps straight to it. While the cross-fade window (translateFrame) is open, the Animator runs
 * at speed. After that, each tick freezes it and seeks it to frame / currentFrameMaxFrame. With
 * DriveSelf set, the Animator instead runs on its own, and Update returns it to defaultState when
 * a non-looping clip ends.
 */
using Destiny.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AnimatorEx : MonoBehaviour, Destiny.Game.IExecutable
{
    /// <summary>
    /// States named here count as looping; any other state falls back to defaultState once frame
    /// passes its last frame.
    /// </summary>
    public List<string> LoopList = new List<string>();

    [HideInInspector]
    public Animator animator;

    /// <summary>
    /// Logical frame counter, advanced by the effective speed each tick; repeat segments can rewind
    /// it.
    /// </summary>
    public float frame;
    [HideInInspector]
    public float realFrame;
    [HideInInspector]
    public int currentFrameMaxFrame;
    /// <summary>
    /// Speed multiplier from the repeat segment covering the current frame; UpdateAnimator resets
    /// it to 1 each tick.
    /// </summary>
    private float speedRadio = 1.0f;
    private float scaleTimeRadio = 1.0f;
    public string state;
    public string defaultState;
    public float speedRate = 1.0f;
    public bool DriveSelf;
    /// <summary>
    /// Ticks left to hold still; while this is positive, UpdateManual freezes the Animator and
    /// CheckEventAndEffect does nothing.
    /// </summary>
    public int PauseFrame;
    public bool NeedRandomStartFrame;
    /// <summary>
    /// Each entry is (StartFrame, EndFrame, repeats left, Speed) for the current state; null when
    /// Play found no segments.
    /// </summary>
    private List<Vector4> currentRepeat;
    /// <summary>
    /// Frames left in the cross-fade window; while positive, the Animator plays freely instead of
    /// being seeked.
    /// </summary>
    private float translateFrame;
    private bool isLooping;
    private bool _PlayOnce;
    private Vector3 defaultPosition;
    private Quaternion defaultRotation;
    private int currentNewGameObjectLayer;
    private List<AnimatorEventEx> _events = new List<AnimatorEventEx>();
    private List<Destiny.Game.AnimateEffect> _effects = new List<Destiny.Game.AnimateEffect>();
    /// <summary>
    /// Effects spawned with Length -1, kept alive until Play starts a state named in their
    /// EndAnimate.
    /// </summary>
    private List<Destiny.Game.AnimateEffect> _existForEverEffects = new List<Destiny.Game.AnimateEffect>();
    private List<Destiny.Game.AnimateRepeat> _repeats = new List<Destiny.Game.AnimateRepeat>();
    public bool NeedCross;
    public int ModelID;
    /// <summary>
    /// Clip names from the controller, filled in Awake; Play rejects any name not in this list.
    /// </summary>
    private List<string> _stateList = new List<string>();
    private List<GameObject> _actionEffectList = new List<GameObject>();
    private Dictionary<string, Transform> _transforms = new Dictionary<string, Transform>();
    /// <summary>
    /// Cross-fade length in frames; StartCorssFade converts frames to seconds at 0.033 s per frame.
    /// </summary>
    public int defaultCrossTime = 15;
    private bool pausing = true;

    [HideInInspector]
    public delegate void AnimateHandle(string name);

    [HideInInspector]
    public event AnimateHandle OnEvent;


    [HideInInspector]
    public event AnimateHandle OnAnimateFinish;

    /// <summary>
    /// 通过初始化配置文件初始化动画
    /// </summary>
    public void InitByModelID(int _ModelID)
    {
        // Replaces events, effects and repeats with the model source's lists, so events added
        // earlier through AddEvent are dropped; each effect has its attach transform cached and
        // its asset preloaded.
        ModelID = _ModelID;
        var modelSource = Destiny.Framework.SourceCache<Destiny.Game.MobModelSource>.GetSource(ModelID);
        _events = new List<AnimatorEventEx>();
        
        _effects = modelSource.AnimateEffectList.ToList<Destiny.Game.AnimateEffect>();
        _repeats = modelSource.AnimateRepeatList.ToList<Destiny.Game.AnimateRepeat>();
        for (int i = 0; i < _effects.Count; i++)
        {
           
            InitEffect(_effects[i]);
            
        }
        for (int j = 0; j < modelSource.AnimateEventList.Count; j++)
        {
           
            _events.Add(new AnimatorEventEx { ActionName = modelSource.AnimateEventList[j].AnimatorNameToString, Frame = modelSource.AnimateEventList[j].Frame });
        }
    }

    /// <summary>
    /// Entries are not deduplicated; two equal entries raise OnEvent twice on the same frame.
    /// </summary>
    public void AddEvent(string actionName, int frame)
    {
        _events.Add(new AnimatorEventEx { ActionName = actionName, Frame = frame });
    }

    /// <summary>
    /// Takes effect at the next Play of that state, because currentRepeat is rebuilt from _repeats
    /// only there.
    /// </summary>
    public void AddRepeat(Destiny.Game.AnimateRepeat repeat)
    {
        _repeats.Add(repeat);
    }

    public bool HasAction(string name)
    {
        if (_stateList.Contains(name))
            return true;
        return false;
    }

    public void Play(string name, bool playOnce = false, bool force = false, bool randomStartFrame = true)
    {

        // Replaying the state that is already current is ignored unless force is set.
        if (!force && state == name)
            return;

        if (!_stateList.Contains(name))
        {
            Logger.Log(this.gameObject.name, "___", name, " Animate Name Not Exist");
            return;
        }

        _PlayOnce = playOnce;
        animator.speed = 0;
        state = name;
        frame = 0;
        realFrame = 0;
        translateFrame = 0;
        
        // Switches away from the UnscaledTime mode that Awake sets.
        animator.updateMode = AnimatorUpdateMode.AnimatePhysics;
        animator.speed = speedRate;
        // Restores the local pose captured in Awake (with y possibly changed by SetHeight), so
        // each state starts from the same pose.
        transform.localRotation = defaultRotation;
        transform.localPosition = defaultPosition;

        // A state may have several segments; they are kept in _repeats order.
        if (_repeats.Has<Destiny.Game.AnimateRepeat>(e => e.AnimatorNameToString == state))
        {
            currentRepeat = new List<Vector4>();

            for (int i = 0; i < _repeats.Count; i++)
            {
                if (_repeats[i].AnimatorNameToString == state)
                    currentRepeat.Add(new Vector4(_repeats[i].StartFrame, _repeats[i].EndFrame, _repeats[i].RepeatTimes, _repeats[i].Speed));
            }
        }
        else
        {
            currentRepeat = null;
        }
        var toRemoves = new List<Destiny.Game.AnimateEffect>();
        for (int j = 0; j < _existForEverEffects.Count; j++)
        {
            if (_existForEverEffects[j].EndAnimate.IndexOf(state) >= 0)
            {
                toRemoves.Add(_existForEverEffects[j]);
            }
        }
        for (int j = 0; j < toRemoves.Count; j++)
        {
            _existForEverEffects.Remove(toRemoves[j]);
            if (toRemoves[j].EffectObject != null)
            {
                Destiny.Game.AssetFactory.Despawn(toRemoves[j].EffectObject);
            }
        }
        // Replaced rather than cleared, so ChangeGameObjectLayer later reaches only effects
        // spawned after this Play.
        _actionEffectList = new List<GameObject>();
        // Must run before the random start below, which reads currentFrameMaxFrame.
        this.GetMaxFrame();
        if (state == defaultState)
        {
            if (randomStartFrame && NeedRandomStartFrame)
            {
                Vector3 position = transform.parent != null ? transform.parent.position : Vector3.zero;
                // The seed is the truncated sum of the parent position, so objects at the same
                // spot share a start frame; for example, (1.5, 0, 2.7) gives seed 4.
                int seed =  (int)(position.x + position.y + position.z);
                frame = Destiny.Framework.MathHelper.GetRandom(0, currentFrameMaxFrame, new System.Random(seed));
            }
        }

        // NeedCross is true after Awake; the snap branch sets it back to true, so clearing it
        // gives exactly one direct Play.
        if (NeedCross)
        {
            this.StartCorssFade();
        }
        else
        {
            if(this.DriveSelf)
                animator.speed = speedRate;
            else
                animator.speed = 0;
            this.animator.Play(state, 0, 0);
            this.animator.Update(0);
            this.NeedCross = true;
        }

        // Catches events and effects placed on the starting frame, such as frame 0.
        this.CheckEventAndEffect();
    }

    public void SetHeight(float modelHeight)
    {
        // Only the stored pose changes; the model moves at the next Play.
        defaultPosition.y = modelHeight;
    }

    /// <summary>
    /// If no clip is named like state, currentFrameMaxFrame and isLooping keep their previous
    /// values.
    /// </summary>
    private void GetMaxFrame()
    {
        var ac = new List<UnityEngine.AnimationClip>();

        UnityEngine.RuntimeAnimatorController aac = animator.runtimeAnimatorController;

        if (aac != null)
        {
            ac = aac.animationClips.ToList<AnimationClip>();
            for (int i = 0; i < ac.Count; i++)
            {
                AnimationClip clip = ac[i];

                if (clip == null)
                    continue;

                if (state != clip.name)
                    continue;

                currentFrameMaxFrame = (int)Math.Round(clip.frameRate * clip.length);
                isLooping = LoopList.Contains(state);
                break;
            }
        }
    }

    void Awake()
    {
        NeedCross = true;

        IsPauseWhenGamePause = true;

        animator = this.GetComponent<Animator>();
        animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        animator.speed = 0;

        UnityEngine.RuntimeAnimatorController aac = animator.runtimeAnimatorController;

        this.defaultPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        this.defaultRotation = new Quaternion(transform.localRotation.x, transform.localRotation.y, transform.localRotation.z, transform.localRotation.w);

        if (aac != null)
        {
            // With an empty defaultState, the controller must contain at least one clip.
            if (String.IsNullOrEmpty(defaultState))
            {
                defaultState = aac.animationClips[0].name;
            }

            _stateList = new List<string>();

            for (int i = 0; i < aac.animationClips.Length; i++)
            {
                _stateList.Add(aac.animationClips[i].name);
            }

            this.Play(defaultState);
        }
    }
    void OnEnable()
    {
        if (DriveSelf)
            Play(state, false, true);
    }
    void Update()
    {
        if (DriveSelf)
        {
            var stateInfo = animator.GetCurrentAnimatorStateInfo(0);

            // If defaultState is itself non-looping, Play returns early because it is already
            // current, so the state stays as it is.
            if (!stateInfo.loop && stateInfo.normalizedTime > 1.0f)
            {
                Play(defaultState);
            }
        }
    }

    public void UpdateManual()
    {
        // Each paused tick uses up one PauseFrame and leaves frame unchanged.
        if (PauseFrame > 0)
        {
            PauseFrame--;
            animator.speed = 0;
            return;
        }
        // speedRadio here still holds the value from the previous UpdateAnimator call. For
        // example, rate 1 × segment speed 0.5 × time scale 2 advances 1 frame per tick.
        var speed = speedRate * speedRadio * this.scaleTimeRadio;
        frame += speed;
        realFrame += speed;
        translateFrame -= speed;
        UpdateAnimator();

        // Without DriveSelf, the Animator only runs during the cross-fade window; otherwise
        // UpdateAnimator seeks it.
        if (!this.DriveSelf && animator != null)
        {
            if (translateFrame > 0)
            {
                animator.speed = speedRate;
            }
            else
            {
                animator.speed = 0;
            }
        }


    }



    void UpdateAnimator()
    {
        // Any segment whose range holds frame overrides this value; when segments overlap, the
        // last one wins.
        speedRadio = 1;
        if (String.IsNullOrEmpty(state))
            return;

        if (currentRepeat != null)
        {
            for (int i = 0; i < currentRepeat.Count; i++)
            {
                // At a segment's end, if repeats are left, frame rewinds to the start and the
                // count drops by one; so (10, 20, 2, 1) plays frames 10–20 three times in all.
                if (frame >= currentRepeat[i].y)
                {
                    if (currentRepeat[i].z > 0)
                    {
                        frame = currentRepeat[i].x;
                        currentRepeat[i] += new Vector4(0, 0, -1, 0);
                    }
                }
                // A speed at or below 0.01 leaves speedRadio unchanged; StartCorssFade treats such
                // segments as pauses.
                if (currentRepeat[i].w > 0.01f)
                {
                    if (frame >= currentRepeat[i].x && frame <= currentRepeat[i].y)
                    {
                        speedRadio = currentRepeat[i].w;
                    }
                }
            }
        }
        
		if (translateFrame > 0) 
		{
            animator.speed = speedRate * speedRadio * this.scaleTimeRadio;
            CheckEventAndEffect ();
				
		} else {
		   
			// frame keeps growing after the end, so OnAnimateFinish fires on every tick until
			// another Play.
			if (_PlayOnce && frame > currentFrameMaxFrame) 
			{
				if (OnAnimateFinish != null)
				{
						OnAnimateFinish (state);
				}
                return;
			}


				// This switch to defaultState bypasses Play: the pose is not reset, persistent
				// effects stay, and the segments get fresh repeat counts.
				if (!isLooping && frame > currentFrameMaxFrame) {
                if (OnAnimateFinish != null)
                {
                    OnAnimateFinish(state);
                }
					state = defaultState;
					currentRepeat = new List<Vector4>();
					for (int i = 0; i < _repeats.Count; i++)
					{
						if (_repeats[i].AnimatorNameToString == state)
							currentRepeat.Add(new Vector4(_repeats[i].StartFrame, _repeats[i].EndFrame, _repeats[i].RepeatTimes, _repeats[i].Speed));
					}
					GetMaxFrame ();
					frame = 0;
					StartCorssFade ();
				}
				else {
					animator.speed = 0;
				    // Seeks by normalized time; for example, frame 15 of 45 gives 0.333.
				    animator.Play (state, 0, frame*1f/ currentFrameMaxFrame);
				    animator.Update (0);
					CheckEventAndEffect ();
				}
		}
    }

    void StartCorssFade()
    {
        // Lengthens the fade by length × (speed − 1) for each segment within the first
        // defaultCrossTime frames. For example, with 15 and (5, 30, _, 2): end 15, length 10,
        // crossTime 24, translateFrame 25, fade 0.792 s.
        float crossTime = defaultCrossTime - 1;
        if (currentRepeat != null)
        {
            for (int i = 0; i < currentRepeat.Count; i++)
            {
                if (currentRepeat[i].w > 0.01f) //速度倍率小于0.01是停顿动画,不添加动画时间
                {
                    var end = Math.Min(currentRepeat[i].y, defaultCrossTime);
                    var length = end - currentRepeat[i].x;
                    if (length > 0)
                        crossTime += length * currentRepeat[i].w - length;
                }
            }
        }
        translateFrame = crossTime + 1; //至少要一帧
        animator.CrossFadeInFixedTime(state, 0.033f * crossTime, 0);
    }

    /// <summary>
    /// An entry fires when its frame lies in [frame, frame + speed), so each frame step fires it
    /// once. Rewinding through a repeat can fire it again, and a speed of zero or less fires
    /// nothing.
    /// </summary>
    void CheckEventAndEffect()
    {
        if (PauseFrame > 0)
            return;
        var currentFrame = frame;

        //事件
        for (int i = 0; i < _events.Count; i++)
        {
            var e = _events[i];
            if ( e.ActionName != this.state)
                continue;
            if (speedRate * speedRadio * this.scaleTimeRadio <= 0)
                continue;
            if (currentFrame <= e.Frame && currentFrame + speedRate * speedRadio * scaleTimeRadio > e.Frame)
            {
                if (OnEvent != null)
                {
                    OnEvent(e.ActionName);
                }
            }

        }

        //动画效果
      
        for (int i = 0; i < _effects.Count; i++)
        {
            var e = _effects[i];
            if (e.AnimatorNameToString != this.state)
                continue;
            if (speedRate * speedRadio * this.scaleTimeRadio <= 0)
                continue;
            if (currentFrame <= e.BeginFrame && currentFrame + speedRate * speedRadio * scaleTimeRadio > e.BeginFrame)
            {
                AddEffect(e);
            }

        }
    }

    /// <summary>
    /// Caches each attach transform once, searching by name under the parent; effect level 0 still
    /// caches it but skips preloading.
    /// </summary>
    private void InitEffect(Destiny.Game.AnimateEffect e)
    {
        if (!String.IsNullOrEmpty(e.Transform) && !_transforms.ContainsKey(e.Transform))
        {
            _transforms.Set(e.Transform, Destiny.Game.ModelHelper.FindChindTransformByName(this.transform.parent, e.Transform));
        }

        if (BattleSetting.BattleEffectLevel == 0) return;
        Destiny.Game.AssetFactory.PreLoadEffectToSpawn(e.EffectPath);
    }

    void AddEffect(Destiny.Game.AnimateEffect e)
    {
        // A persistent effect that is still alive is not spawned twice.
        if (_existForEverEffects.Contains(e)) return;
        if (Effect.CheckEffectLevel(e.EffectPath))
            return;
        var g = Destiny.Game.AssetFactory.CreateEffectFromSpawn(e.EffectPath, this.transform.parent);
        Destiny.Game.AssetFactory.ChangeLayerWithChildren(g, this.currentNewGameObjectLayer);
        _actionEffectList.Add(g);
        g.transform.localPosition = Vector3.zero;
        if (!String.IsNullOrEmpty(e.Transform) && e.Transform != "0")
        {
            // The name must have been cached by InitEffect; the value "0" keeps the effect on the
            // parent.
            g.transform.parent = _transforms[e.Transform];
            g.transform.localPosition = Vector3.zero;
        }
        if (e.DelayAction > 0)
        {
            // Delays the animation itself by that many ticks, not the effect.
            this.PauseFrame = e.DelayAction;
        }
        if (e.Length != 0)
        {
            g.GetComponent<CFX_AutoDestructShuriken>().ResetTurn(e.Length);
            // -1 keeps the effect until a state listed in its EndAnimate is played.
            if (e.Length == -1)
            {
                e.EffectObject = g;
                _existForEverEffects.Add(e);
            }
        }
    }

    public void ChangeGameObjectLayer(int layer)
    {
        // Stored so that effects spawned later get the same layer.
        this.currentNewGameObjectLayer = layer;
        for (int i = 0; i < this._actionEffectList.Count; i++)
        {
            Destiny.Game.AssetFactory.ChangeLayerWithChildren(this._actionEffectList[i], layer);
        }
    }

    public bool IsPauseWhenGamePause
    {
        get { return pausing; }
        set { this.pausing = value; }
    }

    public void Pause()
    {
        // Without DriveSelf, the next UpdateManual sets the speed again from translateFrame.
        animator.speed = 0;
    }

    /// <summary>
    /// turn is ignored; each call counts as one tick.
    /// </summary>
    public void Execute(int turn)
    {
        this.UpdateManual();
    }

    public void TimeScale(float t)
    {
        // Scales frame advance, Animator speed during the fade, and the event window.
        scaleTimeRadio = t;
    }
    void Start()
    {
    }

    void OnDestroy()
    {
        animator = null;
        OnEvent = null;
        OnAnimateFinish = null;
        this._actionEffectList.Clear(); ;
        this._transforms.Clear();
    }
}
