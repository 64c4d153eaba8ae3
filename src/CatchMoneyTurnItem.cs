/*
 * Animates one digit reel of a slot-style counter. RenewData stores the target digit, fills every
 * label with random digits and starts the auto-moving scroller. Update then slows the scroll one
 * step every RunFrame + 1 frames until it stops. Speed falls by 2 per step and is clamped at zero.
 * At the stop, centering is enabled, OnTurnFinished receives Index + 1 and all labels show the
 * stored digit. InitData only sets the labels, with no animation.
 */
using System.Collections.Generic;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
using System;

public class CatchMoneyTurnItem : MonoBehaviour
{
    public int RunFrame = 5;
    public int Speed = 5;
    
    public UIScrollView mScroller;
    public UIWrapContent wrapContent;
    public UICenterOnChild centerOnChild;
    public ScrollerAutoMove autoMOveScroller;
    public UIGrid gridOuter;
    public List<UILabel> listValueLabel;
    public int Index;
    public Action<int> OnTurnFinished;

    private int mRewardNum;
    private bool isTurning;

    private int curFrame;
    private int curSpeed;

	/// <summary>
	/// Turns off the scroller and centering when disabled, so neither keeps moving the reel while
	/// it is hidden.
	/// </summary>
	void OnDisable()
	{
        autoMOveScroller.enabled = false;
        centerOnChild.enabled = false;
	}

    public void InitData(int number)
    {
        listValueLabel.ForEach(t => t.text = number.ToString());
    }

    public void RenewData(int number)
    {
        mRewardNum = number;
        randomNumber();

        // Resets the frame counter and turns off centering before the scroller starts, so each
        // spin begins at full Speed with free scrolling.
        curFrame = 0;
        centerOnChild.enabled = false;
        curSpeed = Speed;
        autoMOveScroller.enabled = true;
        isTurning = true;
        autoMOveScroller.Speed = curSpeed;
    }

    private void Update()
    {
        if (!isTurning)
        {
            return;
        }

        // With RunFrame 5, curFrame counts 0 to 5 and the next Update takes a step. With Speed 5
        // the steps go 5 to 3 to 1 to 0, so the reel stops on the third step.
        if (curFrame >= RunFrame)
        {
            curFrame = 0;
            curSpeed -= 2;
            curSpeed = Math.Max(0, curSpeed);
            // needTrue is true only at speeds 1 or 2. There every label shows mRewardNum - 1,
            // which wraps to 9 when the stored digit is 0.
            bool needTrue = curSpeed <= 2 && curSpeed > 0;
            randomNumber(needTrue);
            if (curSpeed == 0)
            {
                centerOnChild.enabled = true;
                if (OnTurnFinished != null)
                {
                    OnTurnFinished(Index + 1);
                }
                isTurning = false;
                // Overwrites the random digits so the reel settles on the stored digit. This runs
                // after OnTurnFinished has already fired.
                listValueLabel.ForEach(t => t.text = mRewardNum.ToString());
            }
            autoMOveScroller.Speed = curSpeed;
        }
        else
        {
            curFrame++;
        }
    }

    private void randomNumber(bool needTrue = false)
    {
        // Gives every label in the reel its own value, either random or the fixed needTrue value.
        for (int i = listValueLabel.Count, j = 0; j < i; j++)
        {
            var lab = CollectionHelper.Get(listValueLabel, j);
            var value = MathHelper.GetRandom(0, 9);
            if (needTrue)
            {
                value = mRewardNum - 1;
                value = value >= 0 ? value : 9;
            }
            lab.text = value.ToString();
        }
    }
}
