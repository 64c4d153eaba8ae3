/*
 * Drives a layered boss HP bar and an MP bar each frame from the public HPPercent and MPPercent
 * values. HP is split into one layer per ForeList sprite: the slider shows the fill inside the
 * current layer, the matching MiddleList sprite tweens its width down behind it, and the label
 * shows how many layers remain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class BattleRuleBossHpUIController : MonoBehaviour {

    public UISlider SliderHP;

	public UISlider SliderMP;
	public List<UISprite> ForeList;
    public List<UISprite> MiddleList;

	public UILabel Label;


	private int currentIndex;

	public float HPPercent = 1;
    public float MPPercent = 0;

    private float lastHp = 0;
	private float lastIndex = -1f;

	// Use this for initialization
	void Start () {
		currentIndex = ForeList.Count -1;
		SliderHP.foregroundWidget = ForeList[currentIndex];

        

	}
	
	// Update is called once per frame
	void Update () {
		if(currentIndex < 0 || currentIndex >=ForeList.Count )
		{
			return;
		}
		if(HPPercent >= 0f && HPPercent <1f)
		{
			// Fill inside the layer, using the index from the last frame: 4 layers, index 2 and
			// HPPercent 0.6 give (0.6 - 0.5) * 4 = 0.4.
			float num = (HPPercent - 1f/ForeList.Count*currentIndex)*ForeList.Count;
            //血条减少动画
            int startWidth = (int)(202 * lastHp);
            int endWidth = (int)(202 * num);
            if (num != lastHp)
            {
                MiddleList[currentIndex].width = startWidth;
                TweenWidth.Begin(MiddleList[currentIndex], 0.5f, endWidth);
            }


			lastHp = num;
			SliderHP.value = num;
			currentIndex = (int)Mathf.Floor(HPPercent * ForeList.Count);
			if(lastIndex != currentIndex)
			{
				lastIndex = currentIndex;
				Label.text = "X"+(currentIndex+1);
				SliderHP.foregroundWidget = ForeList[currentIndex];
              
			}
		}

        if (MPPercent >= 0f && MPPercent <=1f)
        {
            SliderMP.value = MPPercent;
        }
        else
        {
            SliderMP.value = 0;
        }
	}
}
