/*
 * Drives the lottery box Animator and spawns the chick animations. Play picks the box sprites for
 * a LotteryType and starts "In". The public hooks OnInEnd, OnFinishBoxShake and OnStartOpenBox set
 * flags and forward to the OnBoxOpened, OnBoxEffectEnd and OnBoxStartOpen actions. Between OnInEnd
 * and OnFinishBoxShake, Update spawns a chick every DurationFrame frames. After OnFinishBoxShake,
 * box clicks play "Click" and spawn a chick, at most once per 1000 / MaxClickInSeconds
 * milliseconds.
 */
using Destiny.Game;
using System;
using UnityEngine;
using Destiny.Framework;

public class LotteryAnimatorControl : MonoBehaviour
{
    public int DurationFrame = 2;
    public int MaxClickInSeconds = 10;

    public Animator mAnimator;

    public UISprite spLeft;
    public UISprite spRight;
    public UISprite spBehind;
    public UISprite spBox;
    public BoxCollider btnBox;
    public Transform transChickPos;

    public Action OnBoxOpened;
    public Action OnBoxEffectEnd;
    public Action OnBoxStartOpen;

    /// <summary>
    /// True between OnInEnd and OnFinishBoxShake; while it is set, Update spawns chicks.
    /// </summary>
    private bool isChickTime;
    private bool isEffectFinished;
    private DateTime createTime;
    /// <summary>
    /// The state given to the previous chick, used to redraw the random state so the same state is
    /// not played twice in a row.
    /// </summary>
    private int lastState = -1;

    private void Start()
    {
        mAnimator = GetComponent<Animator>();

        UIEventListener.Get( btnBox.gameObject ).onClick = onBoxClick;
    }

    private void OnDisable()
    {
        // CancelInvoke stops any MonoBehaviour.Invoke calls scheduled on this component.
        CancelInvoke();
    }

    public void PlayIdle()
    {
        mAnimator.enabled = true;
        mAnimator.Play( "Idle" );
    }

    public void Play( LotteryType type )
    {
        isEffectFinished = false;

        mAnimator.enabled = true;
        mAnimator.Play( "In" );

        var imageindex = 1;

        // Level0 maps to 1, Level1 to 2 and any other type to 3. For example, Level1 sets spBox to
        // "box_2_2" and both side sprites to "box_2_3".
        if ( type == LotteryType.Level0 )
            imageindex = 1;
        else if ( type == LotteryType.Level1 )
            imageindex = 2;
        else
            imageindex = 3;

        spLeft.spriteName = "box_" + imageindex + "_3";
        spRight.spriteName = "box_" + imageindex + "_3";
        spBehind.spriteName = "box_" + imageindex + "_1";
        spBox.spriteName = "box_" + imageindex + "_2";
    }

    public void ResetAnimator()
    {
        // Rewinds "In" to time 0 and applies that pose with Update(0). It then disables the
        // Animator so the box stays frozen on the first frame.
        mAnimator.Play( "In", -1, 0f );
        mAnimator.Update( 0f );
        mAnimator.enabled = false;
    }

    public void StopFlyChick()
    {
        CancelInvoke();
    }

    public void OnInEnd()
    {
        isChickTime = true;
        if ( OnBoxOpened != null )
            OnBoxOpened();
    }

    public void OnFinishBoxShake()
    {
        isChickTime = false;
        isEffectFinished = true;
        if ( OnBoxEffectEnd != null )
            OnBoxEffectEnd();
    }

    private void Update()
    {
        if ( !isChickTime )
            return;
        // With DurationFrame 2, a chick spawns on every even frame.
        if ( Time.frameCount % DurationFrame == 0 )
        {
            _createChick( false );
        }
    }

    public void FlyChick()
    {
        _createChick( false );
    }

    private void onBoxClick( GameObject go )
    {
        if ( !isEffectFinished )
            return;

        // createTime is set only by click spawns, so MinValue means no click yet. With
        // MaxClickInSeconds 10, integer division gives 100, and clicks less than 100 ms after the
        // last click spawn are ignored.
        if ( createTime != DateTime.MinValue )
        {
            var rt = ( DateTime.Now - createTime ).TotalMilliseconds;
            if ( rt < 1000 / MaxClickInSeconds )
            {
                return;
            }
        }

        mAnimator.Play( "Click", 0, 0.01f );
        _createChick( true );
    }

    public void OnStartOpenBox()
    {
        SoundManager.Instance.PlaySoundReturnUniqueByType( SoundTriggerType.ShopLotteryResult, false );
        if ( OnBoxStartOpen != null )
            OnBoxStartOpen();
    }

    private LotteryChick _createChick( bool isClick = false )
    {
        var chick = UnityHelper.CreateContent<LotteryChick>( this, "UI/Components/Lottery/ChickAnim", transChickPos );
        if ( isClick )
            createTime = DateTime.Now;

        // The state is redrawn while it equals lastState.
        var rt = MathHelper.GetRandom( 0, 9 );

        var max = 0;
        while ( rt == lastState )
        {
            rt = MathHelper.GetRandom( 0, 9 );
            if ( max == 10 )
                break;
        }

        lastState = rt;
        chick.PlayState( rt );

        return chick;
    }
}
