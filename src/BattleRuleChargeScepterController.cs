/*
 * Lets the player charge a scepter by clicking once for each unit listed in
 * BattleCache.ListSatisfyEnemy. Every 30 frames Update polls that list and shows the click sprite
 * when it holds a unit not yet charged. OnClick charges the first such unit, adds 10, redraws the
 * number sprites and publishes the total as RuleCorrectCount, which the ChargeScepter check in
 * BattleRuleBase compares with its target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleRuleChargeScepterController : MonoBehaviour {

    public UITable table;
    public UIAtlas atlas;
    public GameObject goNumberParent;
    public UISprite[] sprites;
    public UISprite clickSprite;


    /// <summary>
    /// Units already charged, so each listed unit adds to the count only once.
    /// </summary>
    private List<string> listChargedUnit;

    private List<string> list;
    private int len;
    private int i;

    private bool canClick = false;

    private int curCount = 0;

    private int needCount = 100;
	// Use this for initialization
	void Start () {
        clickSprite.gameObject.SetActive(false);
        listChargedUnit = new List<string>();
        Destiny.Game.UIHelper.CreateNumberSprite(atlas, "basu1_", curCount.ToString(), goNumberParent, sprites);
        table.Reposition();
	}
	
	// Update is called once per frame
	void Update () {
        if (Time.frameCount % 30 == 0)
        {
            list = Destiny.Game.BattleCache.GetInstance().ListSatisfyEnemy;
            len = list.Count;
            for (i = 0; i < len; i++)
            {
                if (!listChargedUnit.Contains(list[i]))
                {
                    canClick = true;
                    clickSprite.gameObject.SetActive(true);
                    break;
                }
            }
            if (!canClick)
            {
                clickSprite.gameObject.SetActive(false);
            }
        }
	}

    void OnClick()
    {
        // Stops at needCount: with steps of 10 from 0, ten charges reach 100.
        if (curCount >= needCount)
        {
            return;
        }
        list = Destiny.Game.BattleCache.GetInstance().ListSatisfyEnemy;
        len = list.Count;
        for (i = 0; i < len; i++)
        {
            // Only the first uncharged unit is taken per click, and break ends the scan.
            if (!listChargedUnit.Contains(list[i]))
            {
                curCount += 10;
                listChargedUnit.Add(list[i]);
                Destiny.Game.UIHelper.CreateNumberSprite(atlas, "basu1_", curCount.ToString(), goNumberParent, sprites);
                table.Reposition();
                clickSprite.gameObject.SetActive(false);
				Destiny.Game.BattleCache.GetInstance().RuleCorrectCount = curCount;
                break;
            }
        }
    }
}
