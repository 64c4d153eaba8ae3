/*
 * Spawns value icons for a gained GameValue and flies them along Bezier curves to the matching
 * on-screen target, then destroys itself. RenewGainData creates the icons, and CreateBezier builds
 * one curve per icon and sets IsFly. Update then advances a shared curve parameter in growing
 * steps until it nears 1. Targets are collected once in Awake from all GainValueFlyTarget objects
 * in the scene.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;
using System.Linq;
using System;

using Destiny.Framework;

public class DepositGainContent : MonoBehaviour 
{
	List<GainValueFlyTarget> TargetList = new List<GainValueFlyTarget>();
	private float flyCurTime;
	private float flyDeltaTime;
	private float flyAddTimePerDelta;
	private bool IsFly;
	private Transform myTransform;
	private List<Bezier> listBezierItem;
	private List<Transform> listTranItem;

	void Awake()
	{
		myTransform = transform;
		listBezierItem = new List<Bezier>();
		listTranItem = new List<Transform>();
		flyAddTimePerDelta = 0.06f;
		TargetList = GameObject.FindObjectsOfType<GainValueFlyTarget>().ToList();
	}


	public void RenewGainData(GameValue valueData)
	{
		var helpArr = getGoldIcon(valueData);
		listTranItem.AddRange(helpArr.Select(t => t.transform).ToList());
		CreateBezier();
	}



	private void CreateBezier()
	{
		int iCount = listTranItem.Count;
		for (int i = 0; i < iCount; ++i)
		{
			if (listTranItem[i] == null)
			{ continue; }

			listTranItem[i].Translate(Vector3.up * Time.deltaTime * 1f);

			float randomX = MathHelper.GetRandom(-375f, 375f);
			Vector3 itemDes = getTargetDes(listTranItem.Get(i).GetComponent<GameValueIcon>().Type);
			// The middle control point gets a random x in -375..375 and a y at half the vertical
			// distance from icon to target, which makes the path bulge sideways.
			Vector3 lineDes = new Vector3(randomX, (itemDes.y - listTranItem[i].localPosition.y) * 0.5f, 0f);
			listBezierItem.Add(new Bezier(listTranItem[i].localPosition, lineDes, Vector3.zero, itemDes));
		}
		setInit();
	}

	private void setInit()
	{
		IsFly = true;
	}


	// Update is called once per frame
	void Update()
	{
		if (!IsFly)
		{
			return;
		}
		// The flight ends once the curve parameter reaches 0.95 rather than 1.
		if ((1f - flyCurTime) <= 0.05f)
		{
			FlyEnd();
			return;
		}
		// The step grows by 0.06 times the frame time on each frame, so the icons speed up. At 60
		// fps the first step is about 0.001, and the parameter reaches 0.95 after roughly 43
		// frames.
		flyDeltaTime += flyAddTimePerDelta * Time.deltaTime;
		flyCurTime += flyDeltaTime;
		FlyInUpdate(flyCurTime);
	}

	private void FlyInUpdate(float flyCurTime, bool flySelf = false)
    {
        int i = listTranItem.Count;
        Vector3 pos = Vector3.zero;
		for (int j = 0; j < i; j++)
		{
            // If a curve is null, pos keeps the position computed for the previous icon.
            if (listBezierItem[j] != null)
            {
                pos = listBezierItem[j].GetPointAtTime(flyCurTime);
            }
			if (listTranItem[j] != null)
			{
				listTranItem[j].localPosition = pos;
			}
            if (flySelf && j == 0)
            {
                myTransform.localPosition = pos;
            }
        }
	}

	private void FlyEnd()
	{
		listBezierItem.Clear();
		listTranItem.Clear();
		Destroy(gameObject);
	}

	



	#region 处理目标位置

	private Vector3 getTargetDes(GameValueType type)
	{
		// Falls back to the Exp target, and then to this object's origin when neither exists.
		GainValueFlyTarget target = TargetList.Find((t) => { return t.Type == type; });
		if (target == null)
		{
			target = TargetList.Find(t => t.Type == GameValueType.Exp);
		}
		if (target == null)
		{
			return Vector3.zero;
		}
		var parent = target.transform.parent;
		// Briefly reparenting the target under this transform reads its position in this object's
		// local space; the original parent is restored straight after.
		target.transform.parent = this.transform;
		var result = target.transform.localPosition;
		target.transform.parent = parent;
		return result;
	}
	#endregion


	private List<GameValueIcon> getGoldIcon(GameValue value)
	{
		List<GameValueIcon> result = new List<GameValueIcon>();
		// One icon per 10 units, clamped between 1 and 10: a value of 35 gives 3 icons, 250 gives
		// 10 and 5 gives 1.
		int number = Mathf.Min(10, value.Value / 10);
		number = Mathf.Max(1, number);
		for (; number > 0; number--)
		{
			GameValueIcon icon = UnityHelper.CreateContent<GameValueIcon>(this, "UI/Components/Common/GameValueIcon", transform);
			icon.Type = value.Type;
			result.Add(icon);
		}
		return result;
	}


}
