/*
 * Popup of production time options: RenewData passes the line's Type and Order to every item, and
 * a clicked item sends its order and index as a ProduceTechnologyModule request, then closes the
 * popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Game;

public class TechnologyTimeChooseContent : EffectAnimator
{
	// 时间选项列表
	public List<TechnologyTimeItem> timeList;

	void Start()
	{
		timeList.ForEach(t=>t.OnClickAction =onProductClickHandler);
	}

	public void RenewData(TechnologyProductLine line)
	{
		timeList.ForEach(t=>t.SetData(line.Type,line.Order));
	}

	void onProductClickHandler(int order,int index)
	{
		ClientHelper.SendRequest(this,GameRequestType.ProduceTechnologyModule,order,index);
		Close();
	}
}
