/*
 * Shakes a camera by offsetting its local position along x or y with a sine wave. Shake stores the
 * parameters, records the resting position and resets the counters through InitDo. Update then
 * rebuilds the offset from that resting position on each frame while shakes is zero or more, and
 * puts the camera back when the count runs out. The state value decides whether a shake decays on
 * its own or keeps going until the next Shake call.
 */
using UnityEngine;
using System.Collections;

public class MapCameraShake : MonoBehaviour, Destiny.Game.ISoundPlay {
    public Vector3 originalposition;


    //震动幅度
    public float startingShakeDistance = 0.8f;
    //震动减弱
    public float decreasePercentage = 0.5f;
    //震动速度
    public float shakeSpeed = 50f;
    //震动次数
    public int numberOfShakes = 5;

    /// <summary>
    /// 发生方向
    /// </summary>
    private bool horizontal;

    /// <summary>
    /// 重要程度 0:不重要 1: 重要 不可停止 2: 重要 可以停止
    /// </summary>
    private int state;
    //计数器
    private int shakes = -1;
    //位置偏移
    private Vector3 position;
    private Camera mCamera;

    private float hitTime;
    private float shakeDistance;

    private float duration;
    private bool isShaking;
    private float curDuration; // 当前时长
    private float startTime; // 开始时间
        
    void Awake() {
        this.mCamera = GetComponent<Camera>();

    }

    public void PreLoadSound() {
        SoundManager soundMgr = SoundManager.Instance;
        // Implements ISoundPlay by caching one sound id in SoundManager.
        soundMgr.CacheSound(102);
    }

    /// <summary>
    /// 镜头震动
    /// </summary>
    /// 
    /// <param name="pduration">震动时间，0：表示时间为 6.2831855 / shakeSpeed</param> 
    /// <param name="pstate">摇动状态</param>
    /// <param name="pstartingShakeDistance">出手震动幅度</param>
    /// <param name="pdecreasePercentage">震动减弱</param>
    /// <param name="pshakeSpeed">震动速度</param>
    /// <param name="pnumberOfShakes">震动次数</param>
    /// <param name="phorizontal">震动方向</param>       
    public void Shake(float pduration, int pstate, 
        float pstartingShakeDistance = 0.2f, float pdecreasePercentage = 0.5f, float pshakeSpeed = 50,
        int pnumberOfShakes = 5, bool phorizontal = false) {
        if(isShaking) {
            // A running shake is stopped and the camera reset first, so a new shake starts from
            // the resting position and not from a displaced one.
            this.mCamera.transform.localPosition = this.originalposition;
            isShaking = false;
            // A state 1 shake that meets a state 2 request isn't replaced; it only turns to state
            // 0, so it keeps its phase and amplitude but now decays and ends.
            if (this.state == 1 && pstate == 2) {
                this.state = 0;
                this.isShaking = true;
                return;
            }
        }
        else {
            // The resting position is captured only when idle; during a shake the stored one is
            // kept, so offsets don't build up.
            this.originalposition = this.mCamera.transform.localPosition;
        }

        this.state = pstate;
        this.isShaking = true;
        this.duration = pduration;
        if (this.duration == 0) {
            // Zero duration means one full sine period; with speed 50 that is 2π/50 ≈ 0.126 s.
            this.duration = 2 * Mathf.PI / pshakeSpeed;
        }      
        this.startingShakeDistance = pstartingShakeDistance;
        this.decreasePercentage = pdecreasePercentage;
        this.shakeSpeed = pshakeSpeed;
        this.numberOfShakes = pnumberOfShakes;
        this.horizontal = phorizontal;
        this.InitDo();
    }

    /// <summary>
    /// 初始化开始调用
    /// </summary>
    private void InitDo() {
        this.hitTime = Time.time;
        this.position = this.originalposition;
        this.shakes = this.numberOfShakes;
        this.shakeDistance = this.startingShakeDistance;
        this.startTime = Time.time;
    }

    /// <summary>
    /// 震动
    /// </summary>
    void Update() {
        if (this.mCamera == null) {
            return;
        }
        //震动倒计数
        if (shakes >= 0) {
            // Phase in radians; Sin completes one cycle every 2π/shakeSpeed seconds.
            float timer = (Time.time - hitTime) * shakeSpeed;
            this.curDuration = Time.time - this.startTime;
            position = this.originalposition;

            if (horizontal) {
                position.x -= Mathf.Sin(timer) * shakeDistance;
            }
            else {
                position.y -= Mathf.Sin(timer) * shakeDistance;
            }           
            mCamera.transform.localPosition = position;
            // Only state 0 decays. startTime is set only in InitDo, so once duration has passed
            // this holds on every later frame, scaling shakeDistance by decreasePercentage and
            // decrementing shakes each time. With 5 shakes and 0.5, the amplitude halves six times
            // before shakes reaches -1.
            if (this.state == 0 && curDuration >= duration) {
                hitTime = Time.time;
                shakeDistance *= decreasePercentage;
                shakes--;
            }


            // Restores the resting position once the count is spent, leaving Update idle until the
            // next Shake.
            if (shakes < 0) {
                mCamera.transform.localPosition = this.originalposition;
                this.isShaking = false;
            }
        }
    }

    private IEnumerator CameraShakes() {        
        if (this.mCamera == null) {
            yield return false;
        }

        while (shakes >= 0) {
            if (this.mCamera == null) {
                yield return false;
            }
            float timer = (Time.time - hitTime) * shakeSpeed;
            this.curDuration = Time.time - this.startTime;

            if (horizontal) {
                position.x -= Mathf.Sin(timer) * shakeDistance;
            }
            else {
                position.y -= Mathf.Sin(timer) * shakeDistance;
            }
            mCamera.transform.localPosition = new Vector3(position.x, position.y, position.z);
          
            Logger.Log("中间" + originalposition);
            if (this.state == 0 && curDuration >= duration) {   
                hitTime = Time.time;
                shakeDistance *= decreasePercentage;
                shakes--;
            }
            yield return null;
        }
        mCamera.transform.localPosition = new Vector3(originalposition.x, originalposition.y, originalposition.z);
        Logger.Log("结束" + originalposition);
        this.isShaking = false;
    }

}
