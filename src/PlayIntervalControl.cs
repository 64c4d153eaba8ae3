/*
 * Repeats a particle effect and an animator trigger at jittered intervals while the object is on
 * screen. Awake parks both and makes sure a MeshRenderer exists so that Unity's visibility
 * callbacks can arrive. Start picks the first interval and waits for a main camera to check
 * whether the object is already on screen. After that, the visibility callbacks turn the timer on
 * and off, and Update fires the effect each time the timer reaches the current interval.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayIntervalControl : MonoBehaviour {
    //播放的特效，如果是无限循环中的特效则不需要添加，否则必须添加，并且在prefab上的特效不可选中播放，最好disable特效
    public ParticleSystem ps;
    //特效的播放间隔
    public float interval = 10;

    private float curInterval;
    private float intervalDiv;
    private Animator animator;
    private float curTime;
    private MeshRenderer render;
    private bool start = false;

    void Awake()
    {
        animator = this.GetComponent<Animator>();
        if(animator!=null)
        {
            animator.cullingMode = AnimatorCullingMode.CullCompletely;
            animator.enabled = false;
        }
        start = false;
        if(this.gameObject.GetComponent<MeshRenderer>()!=null)
        {
            render = this.gameObject.GetComponent<MeshRenderer>();
        }
        else
        {
            render = this.gameObject.AddComponent<MeshRenderer>();
        }

        if (ps != null)
        {
            ps.gameObject.SetActive(false);
        }
    }

    void Start()
    {
        // Jitter is half the interval either way: an interval of 10 gives a next wait anywhere
        // from 5 to 15 seconds.
        intervalDiv = interval * 0.5f;
        CalNextInterval();

        StartCoroutine(InitInStart());
    }

    IEnumerator InitInStart()
    {
        // Camera.main can be null early, so the on-screen check waits one frame at a time until a
        // main camera exists.
        while (Camera.main == null)
        {
            yield return null;
        }

        var cameraRect = Camera.main.pixelRect;
        var pos = this.transform.position;
        // 由于Unity开启LightMap后，0.0f的X轴会出现无法正确投影的问题，因此进行修正
        if (pos.x < 0.0f)
        {
            pos.x += 1.0f;
        }
        else if (pos.x > 0.0f)
        {
            pos.x -= 1.0f;
        }
        var p = Camera.main.WorldToScreenPoint(pos);
        p.z = 0;
        if (cameraRect.Contains(p))
        {
            start = true;
            if (animator != null)
            {
                animator.enabled = true;
            }
        }
    }

    private void CalNextInterval()
    {
        curInterval = interval + Random.Range(-intervalDiv,intervalDiv);
    }

    void OnBecameInvisible()
    {
        start = false;
        // Going off screen restarts the count, so a full interval must pass after the object
        // becomes visible again.
        curTime = 0;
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

    void Update()
    {
        if (start)
        {
            curTime += Time.deltaTime;
            if (curTime >= curInterval)
            {
                if (ps != null)
                {
                    ps.gameObject.SetActive(true);
                }
                if (animator != null)
                {
                    animator.SetTrigger("trigger");
                }
                curTime = 0;
                CalNextInterval();
            }
            //对于非无限循环播放的特效，播放完毕后disable掉
            if (ps != null)
            {
                // Once a non-looping system has finished, its object is switched off so it can be
                // switched on again at the next interval.
                if (!ps.loop && !ps.IsAlive(false))
                {
                    ps.gameObject.SetActive(false);
                }
            }
        }
    }
}
