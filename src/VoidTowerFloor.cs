/*
 * One floor of the tower view. SetData sets the number, fades passed floors and marks the current
 * floor. The current floor shows the enemy, buff or chest object for the cached test type. Clicks
 * reach the callbacks only while this floor equals the player's floor in LocalCache. Reset clears
 * the floor for reuse.
 */
using UnityEngine;
using System;
using Destiny.Game;
using Destiny;

/// <summary>
/// VoidTowerFloor
/// </summary>
public class VoidTowerFloor : MonoBehaviour
{
    public UISprite spFloor;

    public UILabel txtFloor;

    public UISprite spCurrentFlag;

    public GameObject enemyObj;

    public Animator amTreasure;

    public Animator amBuff;

    void Start()
    {
        UIEventListener.Get(amTreasure.gameObject).onClick = OnTresureClick;
        UIEventListener.Get(amBuff.gameObject).onClick = OnBuffClick;
        UIEventListener.Get(enemyObj).onClick = OnTowerClick;
    }

    private bool isCurrentFloor;

    public int Floor;

    public Action<int> OnEnemyClickAction;

    public Action OnBuffClickAction;

    public Action OnChestClickAction;

    public void SetData(int floor, int curFloor)
    {
        Floor = floor;
        txtFloor.text = floor.ToString();
        isCurrentFloor = curFloor == floor;
        // A floor is passed when the current floor is above it. With curFloor 5, floor 3 fades to
        // alpha 0.2, while floors 5 and 7 stay at 1.
        setFloorIsPassed(curFloor > floor);
        UnityHelper.SetGOActive(spCurrentFlag, isCurrentFloor);

        // Every floor other than the current one shows the enemy object, passed floors included.
        // The buff and chest objects are left as they are.
        if (curFloor != floor)
        {
            UnityHelper.SetGOActive(enemyObj, true);
        }
        else
        {
            RenewData();
        }
    }

    public void RenewData()
    {
        // Compares against the cached floor, not the curFloor given to SetData.
        if (Floor != LocalCache.Gamer.VoidTestData.Floor)
        {
            return;
        }
        // All three objects are hidden first, so any other floor type leaves them all hidden.
        UnityHelper.SetGOActive(enemyObj, false);
        UnityHelper.SetGOActive(amBuff.gameObject, false);
        UnityHelper.SetGOActive(amTreasure.gameObject, false);
        VoidTest vt = LocalCache.Gamer.VoidTestData.CurrentTest;
        if (vt.Type == VoidTestFloorType.Battle)
        {
            UnityHelper.SetGOActive(enemyObj, true);
        }
        else if (vt.Type == VoidTestFloorType.Buff)
        {
            UnityHelper.SetGOActive(amBuff.gameObject, true);
        }
        else if (vt.Type == VoidTestFloorType.Chest)
        {
            UnityHelper.SetGOActive(amTreasure.gameObject, true);
        }
    }

    private void setFloorIsPassed(bool isPassed)
    {
        spFloor.alpha = !isPassed ? 1 : 0.2f;
    }

    /// <summary>
    /// Updates only the flag and the fade. spCurrentFlag and the floor objects keep their state.
    /// </summary>
    public void RenewFloor(int curFloor)
    {
        isCurrentFloor = curFloor == Floor;
        setFloorIsPassed(curFloor > Floor);
    }

    public void Reset()
    {
        Floor = 0;
        txtFloor.text = string.Empty;
        isCurrentFloor = false;
        enemyObj.SetActive(false);
        amBuff.gameObject.SetActive(false);
        amTreasure.gameObject.SetActive(false);
    }

    void OnTresureClick(GameObject go)
    {
        // The same guard as in RenewData, so clicks on a floor other than the player's floor do
        // nothing.
        if (Floor != LocalCache.Gamer.VoidTestData.Floor)
        {
            return;
        }
        if (OnChestClickAction != null)
        {
            OnChestClickAction();
        }
    }

    void OnBuffClick(GameObject go)
    {
        if (Floor != LocalCache.Gamer.VoidTestData.Floor)
        {
            return;
        }
        if (OnBuffClickAction != null)
        {
            OnBuffClickAction();
        }
    }

    void OnTowerClick(GameObject go)
    {
        if (Floor != LocalCache.Gamer.VoidTestData.Floor)
        {
            return;
        }
        if (OnEnemyClickAction != null)
        {
            OnEnemyClickAction(Floor);
        }
    }
}
