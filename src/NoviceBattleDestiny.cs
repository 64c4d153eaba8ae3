/*
 * Runs a tutorial step for casting the one destiny slot chosen by Index. Start disables the other
 * two slots. Each frame the step waits for the target slot to be found and usable, then shows a
 * faded copy with a guide animation and pauses the battle, while DoFixedUpdate keeps the slot and
 * the mobs ticking. The step ends when the slot is used after a touch, or after 8 seconds, when it
 * forces the cast. Both endings broadcast NoviceEvent, and OnDestroy turns the other slots back
 * on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;


public class NoviceBattleDestiny : MonoBehaviour
{
	public int Index;
	public string TargetDestinyPath;
	public Transform DestinyTrans;
	public GameObject RootTrans;
	public Animation Animate;
	public Camera Camera;

	private bool loaded = false;
	private Destiny2Control control;
	private GameObject Target;
	private int step = 0;
	GameObject autoButton;
    GameObject pauseButton;

    BattleDestinyItem2 _DestinyItem;

	float time;
	private bool targetActive = false;
	private bool destinyUsed = false;
	private bool noCD = false;
	private float waitTime = 0;
	OperationMob _OperationMob;
    GameObject battlePause;
    // Use this for initialization
    void Start()
	{
        control = GameObject.FindObjectOfType<Destiny2Control>();

        Animate.enabled = false;
        Animate.gameObject.SetActive(false);
        RootTrans.SetActive(false);
        _OperationMob = GameControl.Instance.OperationMobMono;
		// Only Index values 0, 1 and 2 change slot use; any other value leaves all slots as they
		// were.
		if(Index == 0)
		{
			Destiny2Manager.SetDestinyUse(1, false);
			Destiny2Manager.SetDestinyUse(2, false);
		}
		else if(Index == 1)
		{
			Destiny2Manager.SetDestinyUse(0, false);
			Destiny2Manager.SetDestinyUse(2, false);
		}
		else if(Index == 2)
		{
			Destiny2Manager.SetDestinyUse(1, false);
			Destiny2Manager.SetDestinyUse(0, false);
		}
        control.DestinyItem[0].Reposition();
        control.DestinyItem[1].Reposition();
        control.DestinyItem[2].Reposition();
        OnFuncStart();
		// Marks casting as finished and the battle as being in a novice step. It also stops the
		// destiny control from pausing with the game until the ending or OnDestroy turns that back
		// on.
		Destiny2Manager.CastFinished = true;
        BattleCache.GetInstance().NoviceStep = true;
        control.IsPauseWhenGamePause = false;
        battlePause = GameObject.Find("Btn_Pause");
        if(battlePause != null)
        {
            battlePause.SetActive(false);
        }
    }
    protected virtual void OnFuncStart()
    {
        
    }
    protected virtual void OnFuncDestroy()
    {

    }
	void OnDestroy()
	{
		if(Index == 0)
		{
			Destiny2Manager.SetDestinyUse(1, true);
			Destiny2Manager.SetDestinyUse(2, true);
		}
		else if(Index == 1)
		{
			Destiny2Manager.SetDestinyUse(0, true);
			Destiny2Manager.SetDestinyUse(2, true);
		}
		else if(Index == 2)
		{
			Destiny2Manager.SetDestinyUse(1, true);
			Destiny2Manager.SetDestinyUse(0, true);
		}
		OnFuncDestroy();
        BattleCache.GetInstance().NoviceStep = false;
        if (control != null)
        {
            control.IsPauseWhenGamePause = true;
        }
        if (battlePause != null)
        {
            battlePause.SetActive(true);
        }
	}

	// Update is called once per frame
	void Update()
    {
		// waitTime counts from Start, including frames spent waiting for the target slot, so the
		// 8-second fallback can fire before the guide is ever shown.
		waitTime += Time.deltaTime;
		time += Time.deltaTime;

		DestinyUpdate();

		// Runs DoFixedUpdate at most once per frame, once 0.033 seconds have built up; any
		// leftover time is dropped.
		if(time >= 0.033f)
		{
			time = 0;
			DoFixedUpdate();
		}

		if(waitTime > 8)
		{
            BattlePause(false);
            if (control != null)
            {
                control.IsPauseWhenGamePause = true;
                // control is cleared after the forced cast, so OnDestroy skips it.
                control.ForceCastDestiny(Index);
                control = null;
            }
            Destroy(this.gameObject);
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
	}

	void DoFixedUpdate()
	{
        // While the core executor has stopped adding turns, the destiny slot, the operation mob
        // and each mob in its list are stepped by hand with the current turn.
        if (control != null && GameControl.Instance.CoreExecutor.IsStopAddTurn())
		{
            control.DestinyItem[Index].DoInCoreExcutable();
            control.DestinyItem[Index].DoPerFrame();
            _OperationMob.Execute(GameControl.Instance.CoreExecutor.GetTurn(false));
            _OperationMob.listMob.ForEach((a) =>
                {
                    a.Execute(GameControl.Instance.CoreExecutor.GetTurn(false));
                });
		}
	}

	void DestinyUpdate()
	{
		if(loaded)
		{
			// Any touch marks the destiny as used; without a touch, the guide animation is
			// switched on.
			if(Input.touchCount > 0)
			{
				destinyUsed = true;
			}
			else if(!Animate.enabled)
			{
				Animate.enabled = true;
                Animate.gameObject.SetActive(true);

                RootTrans.SetActive(true);
			}
            // The step finishes only when a touch has been seen and the slot can no longer be
            // used.
            if (!Destiny2Manager.CanUse[Index] && destinyUsed)
            {
                BattlePause(false);
                Animate.enabled = false;
                Animate.gameObject.SetActive(false);
                RootTrans.SetActive(false);
                control.IsPauseWhenGamePause = true;
                control = null;
                step++;
                Destroy(this.gameObject);
                ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
            }
		}else{
			Target = GameObject.Find(TargetDestinyPath);
			// Until the target slot exists and is usable, the guide stays hidden and the battle is
			// told to continue every frame.
			if(Target == null || control == null || !Destiny2Manager.CanUse[Index])
			{
				if(control == null)
				{
                    control = GameObject.FindObjectOfType<Destiny2Control>();
				}
				RootTrans.SetActive(false);
				UIContainer.Instance.UIRoot.GetComponent<BattleUI>().OnClickContinue();
                return;
			}
            UnityHelper.RemoveAllChildren(DestinyTrans);

            _DestinyItem = Target.GetComponent<BattleDestinyItem2>();

            // The copy is faded to half alpha, and its collider and BattleDestinyItem2 are
            // disabled, so it shows where the slot is without taking input.
            GameObject copy = GameObject.Instantiate(Target) as GameObject;
            copy.GetComponent<UISprite>().alpha = 0.5f;
            copy.transform.parent = DestinyTrans;
            copy.GetComponent<BoxCollider>().enabled = false;
            copy.GetComponent<BattleDestinyItem2>().enabled = false;

            copy.transform.localPosition = new Vector3(0f,180f,0);
            copy.transform.localScale = Vector3.one;
            RootTrans.SetActive(true);
			loaded = true;
            // The battle is paused one frame later, through a coroutine run on
            // NoviceManager.Controller.
            NoviceManager.Controller.StartCoroutine(GamePause());
        }
	}

    IEnumerator GamePause()
    {
        yield return null;
        BattlePause(true);
    }

    void BattlePause(bool pause)
    {
        if(pause)
        {
            GameControl.Instance.GamePause();
            GameControl.Instance.CoreExecutor.StopAddTurn();
            BattleCache.GetInstance().EffectLoop = true;
        }
        else
        {
            UIContainer.Instance.UIRoot.GetComponent<BattleUI>().OnClickContinue();
            BattleCache.GetInstance().EffectLoop = false;
        }
    }
}
public class NoviceBattleDestinyInCircle : NoviceBattleDestiny
{
    protected override void OnFuncStart()
    {
        // The validator accepts a position only when local x is between -200 and 200 and y is
        // between 600 and 1000; for example, (0, 800) passes, while (250, 800) and (0, 500) fail.
        BattleDestinyItem2.ValidateDestinyOut = (t) =>
            {
                if (t.localPosition.x < -200f)
                {
                    return false;
                }
                if (t.localPosition.x > 200.0f)
                {
                    return false;
                }
                if (t.localPosition.y < 600f)
                {
                    return false;
                }
                if (t.localPosition.y > 1000f)
                {
                    return false;
                }
                return true;
            };
    }

    protected override void OnFuncDestroy()
    {
        // Restores the default validator when this tutorial step ends.
        BattleDestinyItem2.SetDefaultValidateDestinyOut();
    }
}
