/*
 * Plays a bubble animation in one of four directions, enabling the Animator only while a play
 * runs. At Start, RedPointObj is hidden by scaling it to zero.
 */
using Destiny.Game;
using UnityEngine;

public class TowerBubbleItem : MonoBehaviour {
    public Animator mAnimator;

    public Transform RedPointObj;

    public UILabel TxtNumber;

    void Start()
    {
        RedPointObj.localScale = Vector3.zero;
    }

    private string stateName = string.Empty;
    public int Direction
    {
        set
        {
            // Values 1 to 4 map to Left, Right, Top and Bottom; any other value keeps the previous
            // state name, which starts empty.
            switch(value)
            {
                case 1:
                    stateName = "Left";
                    break;
                case 2:
                    stateName = "Right";
                    break;
                case 3:
                    stateName = "Top";
                    break;
                case 4:
                    stateName = "Bottom";
                    break;
            }
        }
    }

    public void Play()
    {
        if (mAnimator != null)
        {
            mAnimator.enabled = true;
            mAnimator.Play(stateName); 
        }
    }

    public void OnAnimationEnd()
    {
        if (mAnimator != null)
        {
            mAnimator.enabled = false;
        }
    }
}
