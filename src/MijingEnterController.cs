/*
 * Drives the entrance object for the current town's MiJing slot through a small state machine: -1
 * hidden, 0 playing the Plot01 intro, 1 idle and open, 2 playing the dispose effect, 3 idle and
 * closed. Awake starts it hidden and evaluates the slot once. After that, Update reruns
 * CheckSlotStatus every second while hidden or idle, and slot data pushed through the notifier
 * replaces the cached info. The BattleCache town lists record whether the open intro or the close
 * has already been shown for a town, so those transitions play once across visits.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;
using Destiny;
using Destiny.Mijing;

public class MijingEnterController : MonoBehaviour
{
    public Animator Anim;
    /// <summary>
    /// Needs at least three effects: index 0 goes with the intro, 1 with the open idle and 2 with
    /// the dispose.
    /// </summary>
    public GameObject[] GoEffect;
    public GameObject Model;

    BoxCollider Collider;
    NavMeshObstacle Obstacle;
    int state;
    float curTime;
    MiJingSlotInfo mijingSlotInfo;
    int townID;
    public HeadPropertyUI HeadProperty;
    private string mijingName;

    void Awake()
    {
        Collider = GetComponent<BoxCollider>();
        Obstacle = GetComponent<NavMeshObstacle>();
        // Binding registers the Observer-tagged handler below; OnDestroy unbinds to match.
        ClientNotifier.GetInstance().Bind(this);

        state = -1;
        Model.SetActive(false);
        Collider.enabled = false;
        Obstacle.enabled = false;

        if (BattleCache.GetInstance().TownInfo != null)
        {
            townID = BattleCache.GetInstance().TownInfo.TownID;
            mijingSlotInfo = MijingHelper.GetTownMiJingInfo(townID);
            GetName();
        }
        CheckSlotStatus();
    }

    void GetName()
    {
        if (mijingSlotInfo != null)
        {
            if (mijingSlotInfo.Status == MiJingDoorInfoStatus.Close)
            {
                // A closed slot shows localized text in place of the activity name.
                mijingName = TextLocation.GetText("T0029");
            }
            else
            {
                mijingName = mijingSlotInfo.MiJingActivity.Data.Name;
            }
            HeadProperty.SetData(UIContainer.Instance.uiCamera, UIContainer.Instance.MobName.transform, -1, false, mijingName, -1, false);
        }
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    void CheckSlotStatus()
    {
        if (mijingSlotInfo != null)
        {
            if (mijingSlotInfo.Status == MiJingDoorInfoStatus.Open || mijingSlotInfo.Status == MiJingDoorInfoStatus.ReOpen || mijingSlotInfo.Status == MiJingDoorInfoStatus.Close)
            {
                // The slot counts as open once TimeHelper reports its start time as passed and the
                // gamer's level reaches RequireLevel; e.g. RequireLevel 30 with a level-29 gamer
                // falls to the else branch.
                if (TimeHelper.IsTimeOut(mijingSlotInfo.StartTime) == true && mijingSlotInfo.RequireLevel <= LocalCache.Gamer.Level)
                {
                    // A town already marked open goes straight to idle; only the first sighting
                    // plays the intro and marks the town open.
                    if (BattleCache.GetInstance().ListTownShownOpen.Contains(townID) == true)
                    {
                        Idle();
                    }
                    else
                    {
                        BattleCache.GetInstance().ListTownShownOpen.Add(townID);
                        BattleCache.GetInstance().ListTownShownClose.Remove(townID);
                        Show();
                    }
                }
                else
                {
                    // A town that was shown open and not yet closed plays the close once; any
                    // other case is removed quietly.
                    if (BattleCache.GetInstance().ListTownShownOpen.Contains(townID) == true && BattleCache.GetInstance().ListTownShownClose.Contains(townID) == false)
                    {
                        BattleCache.GetInstance().ListTownShownClose.Add(townID);
                        BattleCache.GetInstance().ListTownShownOpen.Remove(townID);
                        ShowClose();
                    }
                    else
                    {
                        Dispose();
                    }
                }
            }
            else if (mijingSlotInfo.Status == MiJingDoorInfoStatus.Broken)
            {
                if (BattleCache.GetInstance().ListTownShownClose.Contains(townID) == true)
                {
                    Dispose();
                }
                else
                {
                    BattleCache.GetInstance().ListTownShownClose.Add(townID);
                    BattleCache.GetInstance().ListTownShownOpen.Remove(townID);
                    ShowClose();
                }
            }
            else
            {
                Dispose();
            }
        }
        else
        {
            // With no slot info and no town info, the entrance is still shown; with a town, the
            // info is fetched again and the entrance is removed if the slot still has none.
            if (BattleCache.GetInstance().TownInfo == null)
            {
                Show();
            }
            else
            {
                mijingSlotInfo = MijingHelper.GetTownMiJingInfo(townID);
                GetName();
                if (mijingSlotInfo == null)
                {
                    Dispose();
                }	
            }
        }
    }

    [Observer(GameLogType.MiJingSlotDataRenew)]
    public void OnChangeSlotInfo(GameEvent evt)
    {
        // Only the cached info changes here; the visuals follow on the next one-second
        // CheckSlotStatus.
        mijingSlotInfo = evt.GetObj<MiJingSlotInfo>(0);
    }

    void Update()
    {
        switch (state)
        {
            case 0:
                // Waits for the intro to hand over to Idle01, then switches to the idle effects.
                // The state becomes 1 even for a closed slot, so the next check runs Idle, which
                // moves it to 3.
                if (Anim.GetCurrentAnimatorStateInfo(0).IsName("Idle01"))
                {
                    GoEffect[0].SetActive(false);
                    if (mijingSlotInfo == null || mijingSlotInfo.Status == MiJingDoorInfoStatus.Close)
                    {
                        GoEffect[1].SetActive(false);
                    }
                    else
                    {
                        GoEffect[1].SetActive(true);
                    }
                    GoEffect[2].SetActive(false);
                    state = 1;
                }
                break;
            case 1:
            case 3:
            case -1:
                // Hidden and idle states poll the slot once per second of accumulated frame time.
                curTime += Time.deltaTime;
                if (curTime >= 1f)
                {
                    curTime = 0;
                    CheckSlotStatus();
                }
                break;
            case 2:
                curTime += Time.deltaTime;
                // The dispose effect gets two seconds before the model, collider and obstacle are
                // switched off and the entrance returns to hidden.
                if (curTime >= 2f)
                {
                    state = -1;
                    curTime = 0;
                    Model.SetActive(false);
                    Collider.enabled = false;
                    Obstacle.enabled = false;
                }
                break;
        }

        if (state == 0 || state == 1 || state == 3)
        {
            HeadProperty.ShowProperty(0f, string.Empty, -1);
        }
    }

    void Show()
    {
        // Does nothing while the intro or the open idle is active, which keeps repeated checks
        // from restarting the animation.
        if (state == 0 || state == 1)
        {
            return;
        }
        Model.SetActive(true);
        Collider.enabled = true;
        Obstacle.enabled = true;
        state = 0;

        GoEffect[0].SetActive(true);
        GoEffect[1].SetActive(false);
        GoEffect[2].SetActive(false);

        Anim.Play("Plot01", 0, 0);
    }

    void Idle()
    { 
        // Returns early when the idle state already matches the status (3 for Close, 1 for Open or
        // ReOpen), so the one-second checks don't restart Idle01.
        if (state == 3 && mijingSlotInfo.Status == MiJingDoorInfoStatus.Close)
        {
            return;
        }
        if (state == 1)
        {
            if (mijingSlotInfo.Status == MiJingDoorInfoStatus.Open || mijingSlotInfo.Status == MiJingDoorInfoStatus.ReOpen)
            {
                return;
            }
        }

        if (Model.activeSelf == false)
        {
            Model.SetActive(true);
            Collider.enabled = true;
            Obstacle.enabled = true;
        }
        Anim.Play("Idle01", 0, 0);

        GoEffect[0].SetActive(false);
        if (mijingSlotInfo == null || mijingSlotInfo.Status == MiJingDoorInfoStatus.Close)
        {
            state = 3;
            GoEffect[1].SetActive(false);
        }
        else
        { 
            state = 1;
            GoEffect[1].SetActive(true);
        }
        GoEffect[2].SetActive(false);
    }

    void ShowClose()
    {
        // Idle first moves the state out of -1, since Dispose ignores a hidden entrance; the
        // dispose effect then starts from the idle pose.
        Idle();
        Dispose();
    }

    void Dispose()
    {
        // This guard stops the dispose from restarting while it runs or once the entrance is
        // hidden.
        if (state == 2 || state == -1)
        {
            return;
        }

        GoEffect[0].SetActive(false);
        GoEffect[1].SetActive(false);
        GoEffect[2].SetActive(true);
        Anim.SetBool("Dispose", true);
        state = 2;
        curTime = 0;
        HeadProperty.Hide();
    }
}
