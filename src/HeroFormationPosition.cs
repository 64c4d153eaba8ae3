/*
 * A drag-and-drop formation slot that holds one formation hero, spawns its model and shows captain
 * visuals and voice. Dragging a slot copies its callbacks and a back-reference onto the dragged
 * object and hides the original. Dropping onto another slot reports both positions through
 * OnAttackOrDefenseChange. Dropping onto a hero list item or list collider reports the hero
 * through OnPositionExit, and OnDragEnd shows the original slot again. SetController must run
 * before any drag, because StartDragging reads the controller.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class HeroFormationPosition : UIDragDropItem
{
	public int Position;
	public GameObject posEffect;
	public Transform transHeroModelOuter;
	public GameObject BtnOffLine;
	public Transform transCaptain;
	public GameObject captainEffect;
	public FormationHero_UI myFormHero;
	private HeroFormationPosition sourcePosition;
	public Action<FormationHero_UI> OnPositionExit;
	public Action<int, int> OnAttackOrDefenseChange;
	public UIGrid girdRoleOuter;
	public List<UISprite> listRoleSprite;
	private FormationWindow formController;

	public void SetController(FormationWindow controller)
	{
		formController = controller;
	}

	/// <summary>
	/// Null clears the slot. The same formation hero is ignored, so its model is not rebuilt and no
	/// voice repeats. Otherwise the old model is removed before the new one is created with the
	/// hero's fashion.
	/// </summary>
	public void SetHero(FormationHero_UI selectHero, bool needVoice = true)
	{
		if (selectHero == null)
		{
			CleanHeroData();
			return;
		}
		if (myFormHero != null && myFormHero.FormatonHeroID == selectHero.FormatonHeroID)
		{
			return;
		}
		// Assigning the handler, rather than adding one, keeps repeated calls from stacking
		// listeners.
		UIEventListener.Get(BtnOffLine).onClick = OnOfflineClick;
		myFormHero = selectHero;
		if (transHeroModelOuter.childCount > 0)
		{
			UnityHelper.RemoveAllChildren(transHeroModelOuter, null);
		}
		ModelHelper.CreateModel(myFormHero.Mob.MobID, Vector3.zero, transHeroModelOuter, Layer.HeroSkill, selectHero.FashionID);
		RefreshExitBtn();
		ReCheckIndex();
		renewCaptain(needVoice);
	}

	public void CleanHeroData()
	{
		myFormHero = null;
		RefreshExitBtn();
		UnityHelper.RemoveAllChildren(transHeroModelOuter, null);
		renewCaptain(false);
	}

	public void RefreshExitBtn()
	{
		UnityHelper.SetGOActive(posEffect, myFormHero != null);
	}

	private void OnOfflineClick(GameObject go)
	{
		if (OnPositionExit != null)
		{
			OnPositionExit(myFormHero);
		}
	}

	/// <summary>
	/// While the captain system is locked, both captain visuals are hidden. Otherwise an empty slot
	/// shows transCaptain and hides the effect. A filled slot with captainEffect plays the captain
	/// voice. A filled slot without captainEffect plays the ordinary formation voice.
	/// </summary>
	private void renewCaptain(bool needVoice)
	{
		if (SystemLockHelper.IsSystemLock(SystemType.BattleCaptainAbility, false))
		{
			if (transCaptain != null)
			{
				transCaptain.localScale = Vector3.zero;
			}
			if (captainEffect != null)
			{
				UnityHelper.SetGOActive(captainEffect, false);
			}
		}
		else
		{
			if (transCaptain != null)
			{
				transCaptain.localScale = ((myFormHero == null) ? Vector3.one : Vector3.zero);
			}
			if (captainEffect != null)
			{
				UnityHelper.SetGOActive(captainEffect, false);
				UnityHelper.SetGOActive(captainEffect, myFormHero != null);
				if (myFormHero != null)
				{
					if (needVoice)
					{
						MobHelper.TriggerUniqueVoice(myFormHero.Mob, VoiceTriggerType.Voice_SetToCaptain, 100f, null, string.Empty, "Hero_Formation_Voice", null, false);
					}
				}
			}
			else if (myFormHero != null && needVoice)
			{
				MobHelper.TriggerUniqueVoice(myFormHero.Mob, VoiceTriggerType.Voice_SetToFormation, 100f, null, string.Empty, "Hero_Formation_Voice", null, false);
			}
		}
	}

	/// <summary>
	/// Blocked while the controller disallows operation. If the dragged object carries a slot
	/// component, it inherits this slot's callbacks and gets this slot as sourcePosition, and this
	/// slot is hidden. If it does not, the drag is stopped at once.
	/// </summary>
	public override void StartDragging()
	{
		if (!formController.EnableOperate)
		{
			return;
		}
		base.StartDragging();
		if (UICamera.currentTouch.dragged)
		{
			HeroFormationPosition component = UICamera.currentTouch.dragged.GetComponent<HeroFormationPosition>();
			if (component != null)
			{
				component.OnPositionExit = OnPositionExit;
				component.OnAttackOrDefenseChange = OnAttackOrDefenseChange;
				component.sourcePosition = this;
				NGUITools.SetActive(base.gameObject, false);
			}
			else
			{
				StopDragging(UICamera.hoveredObject);
			}
		}
	}

	/// <summary>
	/// Runs on the dragged object, so sourcePosition is the slot it came from; without that link or
	/// a surface, nothing happens. A drop on another slot shows the source again and reports both
	/// positions. For example, dragging slot 2 onto slot 5 calls OnAttackOrDefenseChange(2, 5).
	/// </summary>
	protected override void OnDragDropRelease(GameObject surface)
	{
		base.OnDragDropRelease(surface);
		if (surface == null || sourcePosition == null)
		{
			return;
		}
		HeroFormationPosition targetPosition = surface.GetComponent<HeroFormationPosition>();
		if (targetPosition != null)
		{
			NGUITools.SetActive(sourcePosition.gameObject, true);
			if (OnAttackOrDefenseChange != null)
			{
				OnAttackOrDefenseChange(sourcePosition.Position, targetPosition.Position);
			}
		}
		// A drop onto the hero list, either an item or its background collider, takes the hero out
		// of the formation.
		FormationHeroItem heroItem = surface.GetComponent<FormationHeroItem>();
		FormationListHeroCollier listCollider = surface.GetComponent<FormationListHeroCollier>();
		if (heroItem != null || listCollider != null)
		{
			if (OnPositionExit != null)
			{
				OnPositionExit(sourcePosition.myFormHero);
			}
		}
	}

	/// <summary>
	/// Shows the source slot again even when the drop hit no target, so a cancelled drag restores
	/// it.
	/// </summary>
	protected override void OnDragEnd()
	{
		base.OnDragEnd();
		if (UICamera.currentTouch.dragged)
		{
			HeroFormationPosition component = UICamera.currentTouch.dragged.GetComponent<HeroFormationPosition>();
			if (component != null && component.sourcePosition)
			{
				NGUITools.SetActive(component.sourcePosition.gameObject, true);
				component.sourcePosition.RefreshExitBtn();
			}
		}
	}

	public void ReCheckIndex()
	{
	}

	public int HeroID
	{
		get
		{
			return (myFormHero == null) ? 0 : myFormHero.HeroID;
		}
	}

	public int FormHeroID
	{
		get
		{
			// Uses the same formula as FormationHeroItem.FormHeroID, so a slot and a list item
			// give equal keys for the same formation hero.
			return (myFormHero == null) ? 0 : ((int)myFormHero.HireType * 1000 + HeroID);
		}
	}

	/// <summary>
	/// Captain slots are the ones with a captain effect assigned.
	/// </summary>
	public bool IsCaptainPosition
	{
		get
		{
			return captainEffect != null;
		}
	}

	/// <summary>
	/// Only the first role sprite is used. A null requirement hides it, and the grid is then
	/// repositioned around the result.
	/// </summary>
	public void RenewGroupStatus(BasicRoleRequirement requirement)
	{
		renewSpite(CollectionHelper.Get<UISprite>(listRoleSprite, 0), requirement);
		girdRoleOuter.Reposition();
	}

	private void renewSpite(UISprite sp, BasicRoleRequirement require)
	{
		if (require == null)
		{
			UnityHelper.SetGOActive(sp, false);
			return;
		}
		UnityHelper.SetGOActive(sp, true);
		// A specific-role requirement uses that role's icon with a _g suffix. A role-type
		// requirement uses the attack sprite for BasicRoleID 1 and the defend sprite for any other
		// ID. Any other requirement type keeps the previous sprite.
		if (require.Type == BasicRoleRequirementType.BasicRole)
		{
			sp.spriteName = require.BasicRole.Icon + "_g";
		}
		else if (require.Type == BasicRoleRequirementType.BasicRoleType)
		{
			if (require.BasicRoleID == 1)
			{
				sp.spriteName = "group_attack";
			}
			else
			{
				sp.spriteName = "group_defend";
			}
		}
	}
}
