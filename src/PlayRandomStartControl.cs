/*
 * Starts a particle effect and an animation once, after a random delay, while the object is on
 * screen. Awake hides the effect and freezes the animator at speed 0. Start draws the delay
 * between minRandom and maxRandom, and it enables counting if the object already projects onto the
 * main camera's screen. Update plays both when the delay is reached and then stops counting.
 */
using UnityEngine;

public class PlayRandomStartControl : MonoBehaviour {

    //播放的特效，如果是无限循环中的特效则不需要添加，否则必须添加，并且在prefab上的特效不可选中播放，最好disable特效
    public ParticleSystem ps;
    //最小起始随机播放时间
    public float minRandom = 0;
    //最大起始随机播放时间
    public float maxRandom = 3;
    //播放的动画名，该动画可选
    public string animatorName = "Run";

    private Animator animator;
    private float curTime;
    private float startTime;
    private bool start = false;
    private MeshRenderer render;

    void Awake()
    {
        if (ps != null)
        {
            ps.gameObject.SetActive(false);
        }

        animator = this.GetComponent<Animator>();
        if (animator != null)
        {
            animator.cullingMode = AnimatorCullingMode.CullCompletely;
            animator.speed = 0f;
            animator.enabled = false;
        }
        start = false;
        if (this.gameObject.GetComponent<MeshRenderer>() != null)
        {
            render = this.gameObject.GetComponent<MeshRenderer>();
        }
        else
        {
            render = this.gameObject.AddComponent<MeshRenderer>();
        }
    }
	
	void Start () {
        if (Camera.main == null)
        {
            // Without a main camera the delay stays 0 and counting waits for OnBecameVisible, so
            // playback then starts on the first visible frame.
            return;
        }
        startTime = UnityEngine.Random.Range(minRandom, maxRandom);

        var cameraRect = Camera.main.pixelRect;
        var p = Camera.main.WorldToScreenPoint(this.transform.localPosition);
        p.z = 0;
        if (cameraRect.Contains(p))
        {
            start = true;
            if(animator!=null)
            {
                animator.enabled = true;
            }
        }
	}

    /// <summary>
    /// Leaving the screen pauses the count but keeps curTime, so the remaining delay resumes when
    /// the object returns.
    /// </summary>
    void OnBecameInvisible()
    {
        start = false;
        if (ps != null)
        {
            ps.gameObject.SetActive(false);
        }
        if (animator != null)
        {
            animator.enabled = false;
        }
    }

    void OnBecameVisible()
    {
        start = true;
        if (animator != null)
        {
            animator.enabled = true;
        }
    }

	void Update () {
        if (start)
        {
            curTime += Time.deltaTime;
            if (curTime >= startTime)
            {
                if (ps != null)
                {
                    ps.gameObject.SetActive(true);
                }
                if (animator != null)
                {
                    animator.speed = 1;
                    animator.Play(animatorName, 0, 0);
                }
                curTime = 0;
                // Counting stops after one play; becoming visible again restarts it from 0, and
                // the effect replays after the same delay.
                start = false;
            }
        }
    }
}
