/*
 * Animates the local player's reward counters. Each frame it compares the reward item count and
 * the money value with what it last saw. On a rise it counts the labels up over about half a
 * second and switches the animator between the box and gold states. Each counter keeps a target, a
 * running float total, a remaining step and a delay timer. The gold view returns to the box one
 * second after its count ends.
 */
using Destiny.Game;
using UnityEngine;

namespace Destiny.Mijing
{
	public class MijingUIRewardAmount : MonoBehaviour
	{
		const float time = 1f;
		const float waitTime = 0.1f;
		const float changeTime = 1f;

		int curItemAmount = 0;
		int curGoldAmount = 0;

		public UILabel LabelGold;
		public UILabel LabelItemlNum;

		public Animator animator;

		float curItemStep = 0;
		float itemTotal = 0.00f;
		float itemStep = 0.00f;

		float curGoldStep = 0;
		float goldTotal = 0.00f;
		float goldStep = 0.00f;

		float curItemTime = 0f;
		float curGoldTime = 0f;

		bool changeItemAmount = false;
		bool changeGoldAmount = false;
		bool isShowBox = false;
		float curShowTime = 0f;

		MiJingGamer gamer;

		void Start()
		{
			curItemAmount = 0;
			LabelItemlNum.text = "x0";
			LabelGold.text = "0";
			isShowBox = true;
			changeItemAmount = false;
			changeGoldAmount = false;

			// Without an entry for the local player, gamer stays null and Update does nothing.
			if(MijingCache.Instance.DictGamerIDToData != null && MijingCache.Instance.DictGamerIDToData.ContainsKey(LocalCache.Gamer.GamerID))
			{
				gamer = MijingCache.Instance.DictGamerIDToData[LocalCache.Gamer.GamerID];
			}
		}

		void Update()
		{
			if (gamer == null)
			{
				return;
			}

			if(gamer.RewardItemList.Count != curItemAmount)
			{
				if (!isShowBox)
				{
					animator.Play("GodToBox");
					isShowBox = true;
				}

				// The step is measured from the floored running total, so a rise of 1 or less, or
				// any drop, is shown at once. Going from 3 to 7 gives a step of 4, which is
				// counted up instead.
				itemStep = gamer.RewardItemList.Count - Mathf.FloorToInt(itemTotal);
				curItemAmount = gamer.RewardItemList.Count;
				if(itemStep <= 1)
				{
					itemStep = 0;
					itemTotal = curItemAmount;
					changeItemAmount = false;
					LabelItemlNum.text = "x" + curItemAmount;
				}
				else
				{
					curItemStep = itemStep;
					// The delay equals this frame's time, so it runs out in the block below and
					// counting starts in this same frame.
					curItemTime = Time.deltaTime;
				}


			}

			if(curItemTime > 0 || changeItemAmount)
			{
				string strItemAmount = string.Empty;
				if(curItemTime > 0)
				{
					curItemTime -= Time.deltaTime;
					if(curItemTime <= 0)
					{
						changeItemAmount = true;
					}
				}
				if(changeItemAmount && curItemStep >0)
				{
					// Each frame adds twice the step scaled by frame time, so the whole step is
					// covered in about 0.5 seconds; at 60 frames per second, a step of 4 adds
					// about 0.13 per frame.
					float step = itemStep * Time.deltaTime * 2;
					itemTotal = itemTotal + step;
					curItemStep = curItemStep - step;
					if(curItemStep <= 0)
					{
						curItemStep = 0;
						itemTotal = curItemAmount;
						changeItemAmount = false;
						strItemAmount = curItemAmount.ToString();
					}else{
						int curAmount = Mathf.FloorToInt(itemTotal);
						strItemAmount = curAmount.ToString();
					}
				}

				if(strItemAmount != string.Empty)
				{
					LabelItemlNum.text = "x" + strItemAmount;
				}
			}

			int valueCount = gamer.RewardValueList.Count;

			for (int i = 0; i < valueCount; i++)
			{
				// Only a money value above the last one seen restarts the gold count, which then
				// waits 0.1 seconds before counting and resets the one-second hold on the gold
				// view.
				if (gamer.RewardValueList[i].Type == GameValueType.Money && gamer.RewardValueList[i].Value > curGoldAmount)
                {

					if(isShowBox)
					{
						animator.Play("BoxToGold");
						isShowBox = false;
					}
					curShowTime = 1;
					goldStep = gamer.RewardValueList[i].Value - Mathf.FloorToInt(goldTotal);
					curGoldStep = goldStep;
					curGoldAmount = gamer.RewardValueList[i].Value;
					curGoldTime = waitTime;
				}
			}

			if(curGoldTime > 0 || changeGoldAmount)
			{
				string strGoldAmount = string.Empty;
				if(curGoldTime > 0)
				{
					curGoldTime -= Time.deltaTime;
					if(curGoldTime <= 0)
					{
						changeGoldAmount = true;
					}
				}
				if(changeGoldAmount && curGoldStep >0)
				{
					float step = goldStep * Time.deltaTime * 2;
					goldTotal = goldTotal + step;
					curGoldStep = curGoldStep - step;

					if(curGoldStep <= 0)
					{
						curGoldStep = 0;
						goldTotal = curGoldAmount;
						changeGoldAmount = false;
						strGoldAmount = curGoldAmount.ToString();
					}else{
						
						int curAmount = Mathf.FloorToInt(goldTotal);
						strGoldAmount = curAmount.ToString();
					}
				}

				if(strGoldAmount != string.Empty)
				{
					LabelGold.text = strGoldAmount;
				}
			}
			else
			{
				// The one-second hold counts down only while no gold count is running.
				if(!isShowBox)
				{
					curShowTime -= Time.deltaTime;

					if (curShowTime <= 0)
					{
						animator.Play("GodToBox");
						isShowBox = true;
					}
				}
			}
		}

		/// <summary>
		/// Applies the same delay-then-count logic as the inline blocks in Update, through
		/// references. It returns an empty string when nothing changed this frame.
		/// </summary>
		string ChangeAmount(ref float curTime, ref bool changeAmount, ref float amountStep, ref float total, int destAmount, float curStep)
		{
			if (curTime > 0)
			{
				curTime -= Time.deltaTime;
				if (curTime <= 0)
				{
					changeAmount = true;
				}
			}

			if (changeAmount && amountStep > 0)
			{
				float step = curStep * Time.deltaTime * 2;
				total = total + step;
				amountStep = amountStep - step;

				if (amountStep <= 0)
				{
					amountStep = 0;
					total = destAmount;
					changeAmount = false;
					return destAmount.ToString();
				}
				else
				{
					return Mathf.FloorToInt(total).ToString();
				}
			}

			return string.Empty;
		}
	}
}
