/*
 * Runs a pet skill as a per-turn state machine on petState, advanced one step by each Do call. The
 * pet first plays its disappear effect and then moves to targetPos. Next it pulls every hero
 * toward itself with lightning lines until all have arrived or the drag times out. It then plays
 * Skill02, casts its ability and waits shieldTurn turns before Finish returns it to state 0.
 * listLine is built in Start with one entry per hero, in the same order as heros, so the two lists
 * are always read with the same index.
 */
namespace Destiny.Game
{
	using System;
	using System.Collections.Generic;
	using Destiny.Framework;
	using Destiny.Core;
	using Destiny;
	using UnityEngine;
    public class ElectromagnetismPetController : PetNormalController
    {
		/// <summary>
		/// Current phase for Do: 0 and 1 play effects, 2 starts the attack, 3 drags heroes, 4 waits
		/// out the shield. Finish sets it back to 0.
		/// </summary>
		private int petState;
		/// <summary>
		/// One triple per hero: index 0 and 1 are the endpoint effects, index 2 is the line effect
		/// that joins them. UpdateStormLine tests index 1 to tell whether that hero was being
		/// pulled.
		/// </summary>
		private List<List<GameObject>> listLine;
		private Material stormMat;

		private List<BaseController> heros;

		/// <summary>
		/// World units a hero moves toward the pet on each drag turn.
		/// </summary>
		private float heroSPT;
		/// <summary>
		/// Number of heroes counted as arrived or gone during the current drag. Case 0 of Do resets
		/// it.
		/// </summary>
		private int heroToPosCount;
		private int shieldTurn;
		private int startTurn;
		private float stopDistance;
		private GameObject hideEffect;
		private GameObject showEffect;

		private void Awake()
		{
			this.AwakeInit();
			// Both effects are parented to the pet so they follow it, and they start hidden until
			// Do turns them on.
			this.hideEffect = AssetFactory.CreateEffectFromSpawn("Region1/Battle/Effect/skills/disappear", base.transform, 0, 0, 0);
			this.hideEffect.SetActive(false);
			this.showEffect = AssetFactory.CreateEffectFromSpawn("Region1/Battle/Effect/skills/appear 1", base.transform, 0, 0, 0);
			this.showEffect.SetActive(false);
		}

		protected override void Start()
		{
			base.Start();
			this.stormMat = AssetBundleLoader.getInstance().GetLoadGameObject("Materials/PetElectromagnetism", null) as Material;
			this.listLine = new List<List<GameObject>>();
			// Heroes are gathered once here, so a hero that appears later gets no line triple.
			this.heros = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero, false, false, false, false);
			for (int i = 0; i < this.heros.Count; i++)
			{
				List<GameObject> points = new List<GameObject>();
				// The endpoint and line effects are created with no parent, so they stay in world
				// space and LineEffect places them from Postion1 (the hero) and Postion2 (the
				// pet).
				points.Add(AssetFactory.CreateEffectFromSpawn("Region1/Battle/Effect/C_26_qiu", null, 0, 0, 0));
				points.Add(AssetFactory.CreateEffectFromSpawn("Region1/Battle/Effect/C_26_qiu", null, 0, 0, 0));
				GameObject line = AssetFactory.CreateEffectFromSpawn("Region1/Battle/Effect/C_26_shandian_", null, 0, 0, 0);
				LineEffect lineEffect = line.GetComponent<LineEffect>();
				lineEffect.Point1 = points[0].transform;
				lineEffect.Point2 = points[1].transform;
				lineEffect.Postion1 = this.heros[i].transform;
				lineEffect.Postion2 = this.transform;
				points.Add(line);
				points[0].SetActive(false);
				points[1].SetActive(false);
				points[2].SetActive(false);
				this.listLine.Add(points);
			}
			// The pull speed, shield wait, arrival radius, drag limit and effect countdown are all
			// in turns or world units.
			this.heroSPT = 0.9999f;
			this.shieldTurn = 90;
			this.stopDistance = 1;
			this.dragTimeout = 30;
			this.effectTurn = 15;
		}

		private float dragTimeout;
		private float dragCurTurn;
		private int effectTurn;
		protected override void Do()
		{
			int executeState = this.petState;
			int effectTurn;
			switch (executeState)
			{
				// The countdown is tested before it is decremented, so the phase lasts until the
				// old value is -1. From 15 that takes 17 calls (15 down to -1), after which the
				// count is reset to 15.
				case 0:
					this.heroToPosCount = 0;
					this.hideEffect.SetActive(true);
					effectTurn = this.effectTurn;
					this.effectTurn = effectTurn - 1;
					if (effectTurn < 0)
					{
						this.petState = 1;
						this.effectTurn = 15;
						this.hideEffect.SetActive(false);
					}
					break;
				// Each turn of this phase spawns an effect at targetPos and snaps the pet there,
				// also for 17 turns.
				case 1:
					EffectFactory.CreateEffect(BattleEffectShowType.Effect, this.targetPos, string.Empty, 0, -1, 1f, null);
					this.myTransform.position = this.targetPos;
					this.hideEffect.SetActive(true);
					effectTurn = this.effectTurn;
					this.effectTurn = effectTurn - 1;
					if (effectTurn < 0)
					{
						this.petState = 2;
						this.effectTurn = 15;
						this.hideEffect.SetActive(false);
					}
					break;
				// This phase lasts one turn. It enters attack state and clears the drag counter
				// before dragging starts.
				case 2:
					this.state = MobActionState.Atk;
					this.petState = 3;
					this.dragCurTurn = 0;
					break;
				case 3:
					this.UpdateStormLine();
					break;
				case 4:
					this.WaitFinish();
					break;
			}
			// The full-energy effect is hidden on every turn, whatever the phase.
			if (this.fullEnergyEffect != null && this.fullEnergyEffect.gameObject.activeSelf)
			{
				this.fullEnergyEffect.SetActive(false);
			}
		}

		/// <summary>
		/// Hides every line triple and resets the shield and effect counters before Finish returns
		/// the pet to state 0.
		/// </summary>
		protected override void PetReset()
		{
			for (int i = listLine.Count,j = 0; j < i; j++)
			{
				for (int k = 0; k < 3; k++)
				{
					listLine[j][k].SetActive(false);
				}
			}
			this.startTurn = 0;
			this.effectTurn = 15;
			Finish();
		}

		private void UpdateStormLine()
		{
			// The counter goes up before the test. With dragTimeout 30, the 30th call ends the
			// drag, so heroes are pulled for at most 29 turns, about 29 units at heroSPT 0.9999.
			this.dragCurTurn++;
			if (this.dragCurTurn >= this.dragTimeout)
			{
				for (int i = listLine.Count, j = 0; j < i; j++)
				{
					for (int k = 0; k < 3; k++)
					{
						listLine[j][k].SetActive(false);
					}
				}
				this.petState = 4;
				animator.Play("Skill02", false, false, true);
				this.CastAbility(this.AbilityID, BattleTriggerType.Global);
				this.startTurn = 0;
				EffectFactory.CreateEffect(BattleEffectShowType.Effect, this.targetPos, "Region1/Battle/Effect/P_3", 0, -1, 1f, null);
				return;
			}
			for (int i = heros.Count, j = 0; j < i; j++)
			{
				if (heros[j] == null)
				{
					listLine[j][0].SetActive(false);
					listLine[j][1].SetActive(false);
					listLine[j][2].SetActive(false);
					heroToPosCount++;
					continue;
				}
				float dis = Vector3.Distance(heros[j].transform.position, myTransform.position);
				// A hero counts as arrived only if its line was active, meaning it was pulled on
				// an earlier turn. A hero that starts inside stopDistance is never counted here.
				if (dis < stopDistance)
				{
					if (listLine[j][1].activeSelf)
					{
						listLine[j][0].SetActive(false);
						listLine[j][1].SetActive(false);
						listLine[j][2].SetActive(false);

						heroToPosCount++;
					}
					// When the arrived count reaches the hero count, the drag ends exactly as it
					// does on timeout: lines are hidden, Skill02 plays, the ability is cast and
					// state 4 begins.
					if (heroToPosCount >= i)
					{
						for (j = 0; j < i; j++)
						{
							for (int k = 0; k < 3; k++)
							{
								listLine[j][k].SetActive(false);
							}
						}
						petState = 4;
						animator.Play("Skill02", false, false, true);
						this.CastAbility(this.AbilityID, BattleTriggerType.Global);
						this.startTurn = 0;
						EffectFactory.CreateEffect(BattleEffectShowType.Effect, this.targetPos, "Region1/Battle/Effect/P_3", 0, -1, 1f, null);
					}
					continue;
				}
				// Moves the hero a fixed heroSPT along the unit vector toward the pet. A hero 5
				// units away is within stopDistance 1 after about 5 turns.
				Vector3 n = myTransform.position - heros[j].transform.position;
				heros[j].transform.position += n.normalized * heroSPT;
				listLine[j][0].SetActive(true);
				listLine[j][1].SetActive(true);
				listLine[j][2].SetActive(true);
			}
		}
		/// <summary>
		/// Counts turns in state 4. With shieldTurn 90, the 90th call resets the counter and
		/// finishes.
		/// </summary>
		private void WaitFinish()
		{
			this.startTurn++;
			if (this.startTurn >= this.shieldTurn)
			{
				this.startTurn = 0;
				this.Finish();
			}
		}

		protected override void DispatchAnimatorEvent(string name)
		{
		}

		/// <summary>
		/// Returns to phase 0 so the next run starts with the disappear effect, then lets the base
		/// class end the work.
		/// </summary>
		private void Finish()
		{
			petState = 0;
			FinishWork();
		}
    }
}
