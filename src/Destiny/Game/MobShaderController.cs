/*
 * Tweens a mob's material main color, alpha, outline color and brightness toward targets. The
 * mob's materials and original values are read from its MobController. SetData sets the targets
 * and per-channel speeds. Do runs once per executor turn through Execute and advances each channel
 * by speed × TurnManager.TIME_PERTURN, then writes every material that has the matching property.
 * After `duration` turns it calls SetData in recover mode, and a finished recover destroys the
 * component. Registration with the CoreExecutor happens in Awake and is undone in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Core;
using System.Net.NetworkInformation;

namespace Destiny.Game
{
	public class MobShaderController : MonoBehaviour,IExecutable
	{
		/// <summary>
		/// Each transition is sized to finish in this much time, because every speed is distance /
		/// time.
		/// </summary>
		const float time = 1;
		List<Material> listMat;
		/// <summary>
		/// Only index 0 is used as the original color for main color and alpha.
		/// </summary>
		Color[] originalMainColor;
		Vector3 destMainColor;
		Vector3 destOutColor;

		Vector3 curMainColor;
		Vector3 curOutColor;
		float speedMainColor;
		float speedOutColor;
		float speedAlpha;
		float speedBrightness;
		float originalBright;
		float curBrightness;
		float destBrightness;
		
		bool isRecover;
		float curAlpha;
		float alpha;
		float durationTurn;
		float curTurn;
		/// <summary>
		/// Stored and returned through IsPauseWhenGamePause; nothing in this class reads it.
		/// </summary>
		bool pausing = true;
		
		
		void Awake()
		{
			MobController mob = GetComponent<MobController>();
			listMat = mob.GetMaterials();
			originalMainColor = mob.GetOriginalColor();
			curMainColor.x = originalMainColor[0].r;
			curMainColor.y = originalMainColor[0].g;
			curMainColor.z = originalMainColor[0].b;
			destMainColor = curMainColor;
			
			originalBright = mob.GetBright();
			curBrightness = originalBright;
			destBrightness = curBrightness;
			
			curAlpha = originalMainColor[0].a;
			curOutColor = new Vector3(0,0,0);
			destOutColor = curOutColor;
			
			GameControl.Instance.CoreExecutor.AddExecutable(this);
		}
		
		void OnDestroy()
		{
			// Unregistering is skipped when GameControl.Instance is null.
			if (GameControl.Instance != null)
			{
				GameControl.Instance.CoreExecutor.RemoveExecutable(this);
			}
			listMat = null;
		}
		
		public void SetData(Vector3 pDestMainColor, Vector3 pDestOutColor, bool pIsRecover, float pAlpha, int duration, float pBright = -1)
		{
			// A duration of 0 or less turns off the automatic recover in Do.
			durationTurn = duration;
			curTurn = 0;
			isRecover = pIsRecover;
			alpha = pAlpha;
			// Recover targets the original main color, a black outline, alpha 1 and the original
			// brightness, and ignores the passed-in values.
			if(isRecover)
			{
				destMainColor = new Vector3(originalMainColor[0].r, originalMainColor[0].g, originalMainColor[0].b);
				destOutColor = new Vector3(0,0,0);
				alpha = 1;
				destBrightness = originalBright;
			}
			else
			{
				destMainColor = pDestMainColor;
				destOutColor = pDestOutColor;
				// The -1 sentinel keeps the current brightness target.
				if (pBright != -1) 
				{
					destBrightness = pBright;
				}
			}
			
			// E.g. going from (1,1,1) to (1,0,0) is a distance of about 1.414, so the speed is
			// 1.414 per time unit.
			float distance = Vector3.Distance(destMainColor, curMainColor);
			speedMainColor = distance / time;
			
			distance = Vector3.Distance(destOutColor, curOutColor);
			speedOutColor = distance/time;
			
			// Signed, so `need` in Do carries the direction of change.
			distance = alpha - curAlpha;
			speedAlpha = distance/time;
			
			distance = destBrightness- curBrightness;
			speedBrightness = distance/time;
		}
		
		void Do()
		{
			// Outline color is not tested here; it only moves while one of these channels is still
			// changing.
			if (curMainColor != destMainColor || alpha != curAlpha || curBrightness != destBrightness) 
			{
				bool needDel = false;
				bool finshMainColor = false;
				
				float need = speedMainColor * TurnManager.TIME_PERTURN;
				float distance = Vector3.Distance(destMainColor, curMainColor);
				// When the main color arrives, the outline snaps to its target too, even if it was
				// still short.
				if (distance <= need) 
				{
					curMainColor = destMainColor;
					curOutColor = destOutColor;
					finshMainColor = true;
				}
				else
				{
					Vector3 deltaMainColor = (destMainColor - curMainColor).normalized * need;
					// Moves in the outline's own direction at its own speed. A zero difference
					// normalizes to zero, so it stays put.
					Vector3 deltaOutColor = ((destOutColor - curOutColor).normalized * TurnManager.TIME_PERTURN) * speedOutColor;
					curMainColor += deltaMainColor;
					curOutColor += deltaOutColor;
				}
				
				bool finishAlpha = false;
				need = speedAlpha * TurnManager.TIME_PERTURN;
				distance = alpha - curAlpha;
				// Absolute values are compared because alpha and brightness may go down as well as
				// up.
				if (Mathf.Abs(distance) <= Mathf.Abs(need)) 
				{
					curAlpha = alpha;
					finishAlpha = true;
				}
				else
				{
					curAlpha += need;
				}

				bool finshBrightness = false;
				need = speedBrightness * TurnManager.TIME_PERTURN;
				distance = destBrightness - curBrightness;
				if (Mathf.Abs(distance) <= Mathf.Abs(need))
				{
					curBrightness = destBrightness;
					finshBrightness = true;
				}
				else
				{
					curBrightness += need;
				}

				if (finshMainColor && finishAlpha && finshBrightness) 
				{
					needDel = true;
				}
				
				Color col = new Color(curMainColor.x, curMainColor.y, curMainColor.z, curAlpha);
				Color outCol = new Color(curOutColor.x, curOutColor.y, curOutColor.z);
				if (listMat != null)
				{
					for (int i = 0, imax = listMat.Count; i < imax; i++)
					{
						if (listMat[i] == null)
						{
							continue;
						}
						
						{
							if (listMat[i].HasProperty("_Color"))
							{
								listMat[i].SetColor("_Color",col);
							}
							if (listMat[i].HasProperty("_OutlineColor"))
							{
								listMat[i].SetColor("_OutlineColor",outCol);
							}
							if (listMat[i].HasProperty("_BrightnessAmount")) 
							{
								listMat[i].SetFloat("_BrightnessAmount",curBrightness);
							}
						}
						
					}
				}
				
				// Only recover transitions remove the component; others keep it until the next
				// SetData.
				if (needDel && isRecover) 
				{
					Destroy(this);
				}
			}
			
			// Counts every turn, including turns after the colors have settled. When the limit is
			// reached, SetData resets curTurn and passes duration 0, so the recover fires once.
			if (durationTurn > 0)
			{
				curTurn++;
				if (curTurn >= durationTurn)
				{
					SetData(Vector3.zero, Vector3.zero, true, 1.0f, 0, -1);
				}
			}
		}
		
		public bool IsPauseWhenGamePause
		{
			set
			{
				pausing = value;
			}
			
			get
			{
				return pausing;
			}
		}
		
		public virtual void Pause()
		{
		}
		
		/// <summary>
		/// The turn number is ignored; each call is one step.
		/// </summary>
		public virtual void Execute(int turn)
		{
			Do();
		}
		
		public virtual void TimeScale(float t)
		{
		}

	}
}
