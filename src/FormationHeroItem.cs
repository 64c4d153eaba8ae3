/*
 * A hero cell in a formation list that fills itself from either a formation hero or a group hero.
 * Portrait, hired, selected and invalid marks go through the shared HeroContentItem. Used and dead
 * states gray the cell and disable its collider, so a grayed cell stops receiving clicks.
 * RenewBlood shows an HP bar, derives the dead state from the ratio and writes it back to the
 * formation hero.
 */
using System;
using Destiny.Game;
using UnityEngine;

public class FormationHeroItem : MonoBehaviour, IDataFill
{
	public HeroContentItem heroContent;
	public ProgressBar PBCurBlood;
	public Transform transHire;
	public UITable tableBlood;
	public UILabel txtFighting;
	public UILabel txtUnget;
	public Action<GameObject> HeroItemClick;
	public Hero HeroData;
	public HeroSource HeroSourceData;
	private FormationHero_UI myFormHero;
	private GrayPower grayPower;
	private BoxCollider mCollider;
	[HideInInspector]
	public bool IsFormation;

	/// <summary>
	/// Caches the gray effect and collider, and hides the HP bar before any data arrives. The table
	/// is then repositioned to lay out without the hidden bar.
	/// </summary>
	private void Awake()
	{
		grayPower = heroContent.GetComponent<GrayPower>();
		mCollider = GetComponent<BoxCollider>();
		UnityHelper.SetGOActive(PBCurBlood, false);
		tableBlood.Reposition();
		UIEventListener.Get(base.gameObject).onClick = OnItemClick;
	}

	/// <summary>
	/// Hides the HP bar on disable so a reused cell does not show stale health. The null checks let
	/// this run even when the references are gone.
	/// </summary>
	private void OnDisable()
	{
		if (PBCurBlood != null)
		{
			UnityHelper.SetGOActive(PBCurBlood, false);
		}
		if (tableBlood != null)
		{
			tableBlood.Reposition();
		}
	}

	/// <summary>
	/// Dispatches on the runtime type. Any other object, including null, is ignored and leaves the
	/// cell unchanged.
	/// </summary>
	public void SetData(object obj)
	{
		if (obj is FormationHero_UI)
		{
			setFormationHero(obj);
		}
		else if (obj is GroupHero_UI)
		{
			setGroupHero(obj);
		}
	}

	private void setFormationHero(object obj)
	{
		myFormHero = (FormationHero_UI)obj;
		if (myFormHero == null)
		{
			UnityHelper.SetGOActive(this, false);
			return;
		}
		UnityHelper.SetGOActive(this, true);
		SetSelected(false);
		// The formation hero is itself used as the Hero data, so HeroID and Fighting are read from
		// it.
		HeroData = myFormHero;
		heroContent.SetData(HeroData.ToUIData() as Hero_UI);
		heroContent.IsHired = myFormHero.IsHired;
		heroContent.IsSelected = IsFormation;
		// Overrides the invalid flag that SetSelected(false) just cleared, using the hero's lock
		// state.
		heroContent.IsInvalid = myFormHero.IsLocked;
		txtFighting.text = HeroData.Fighting.ToString();
	}

	private void setGroupHero(object obj)
	{
		GroupHero_UI groupHero_UI = (GroupHero_UI)obj;
		if (groupHero_UI == null)
		{
			UnityHelper.SetGOActive(this, false);
			return;
		}
		// Resets gray and collider state before IsUsed reapplies it. The IsUsed setter only ever
		// disables the collider, so without this reset a cell grayed earlier could not become
		// clickable again.
		grayPower.IsGray = false;
		if (mCollider != null)
		{
			mCollider.enabled = true;
		}
		UnityHelper.SetGOActive(this, true);
		SetSelected(false);
		HeroData = groupHero_UI.Hero;
		HeroSourceData = groupHero_UI.HeroData;
		// An unowned hero has no Hero instance, so the portrait comes from the static HeroSource
		// definition and fighting power stays blank.
		if (HeroData != null)
		{
			heroContent.SetData(HeroData.ToUIData() as Hero_UI);
		}
		else
		{
			heroContent.SetData(groupHero_UI.HeroData.ToUIData() as Hero_UI);
		}
		heroContent.IsHired = false;
		heroContent.IsInvalid = groupHero_UI.IsLocked;
		IsUsed = groupHero_UI.IsUsed;
		// A locked group hero is shown as not obtained, which swaps the fighting label for the
		// not-owned label.
		IsUnGet = groupHero_UI.IsLocked;
		txtFighting.text = ((HeroData == null) ? string.Empty : HeroData.Fighting.ToString());
	}

	public int HeroID
	{
		get
		{
			return (HeroData == null) ? 0 : HeroData.HeroID;
		}
	}

	public int FormHeroID
	{
		get
		{
			// Combines hire type and hero ID into one key. For example, a hire type with int value
			// 2 and hero 15 give 2015. The two parts stay separable only while HeroID is under
			// 1000.
			return (myFormHero == null) ? 0 : ((int)myFormHero.HireType * 1000 + HeroID);
		}
	}

	public int HeroFragmentID
	{
		get
		{
			return (HeroSourceData == null) ? 0 : HeroSourceData.FragmentItemID;
		}
	}

	public bool IsLocked
	{
		get
		{
			// Reads the lock from the last formation hero set; with no formation hero the cell
			// counts as unlocked.
			return myFormHero != null && myFormHero.IsLocked;
		}
	}

	private void OnItemClick(GameObject go)
	{
		Logger.Log("test click");
		if (HeroItemClick != null)
		{
			HeroItemClick(base.gameObject);
		}
	}

	/// <summary>
	/// Writes IsInvalid on every call, defaulting to false, so a call without the second argument
	/// clears any invalid look set earlier.
	/// </summary>
	public void SetSelected(bool isSelect, bool invalid = false)
	{
		IsFormation = isSelect;
		heroContent.IsSelected = isSelect;
		heroContent.IsInvalid = invalid;
	}

	public void SetDead(bool isDead)
	{
		grayPower.IsGray = isDead;
		if (mCollider != null)
		{
			mCollider.enabled = !isDead;
		}
	}

	/// <summary>
	/// A null hpHero leaves everything untouched. A ratio of 0 or below grays the cell, disables
	/// clicks and marks the formation hero dead. For example, HPRatio 0.35 passes 0.35 to the bar
	/// and keeps the hero alive.
	/// </summary>
	public void RenewBlood(HPHero hpHero)
	{
		if (hpHero == null)
		{
			return;
		}
		UnityHelper.SetGOActive(PBCurBlood, true);
		PBCurBlood.SetValue((float)hpHero.HPRatio);
		tableBlood.Reposition();
		SetDead(hpHero.HPRatio <= 0.0);
		if (myFormHero != null)
		{
			myFormHero.IsDead = (hpHero.HPRatio <= 0.0);
		}
	}

	/// <summary>
	/// True hides fighting power and shows the translated not-owned text; false does the reverse.
	/// </summary>
	public bool IsUnGet
	{
		set
		{
			if (txtFighting != null)
			{
				UnityHelper.SetGOActive(txtFighting, !value);
			}
			if (txtUnget != null)
			{
				txtUnget.text = TranslationHelper.Translate("Msg_SWYY");
				UnityHelper.SetGOActive(txtUnget, value);
			}
		}
	}

	public void ResetUsed()
	{
		grayPower.IsGray = false;
		if (mCollider != null)
		{
			mCollider.enabled = true;
		}
	}

	public bool IsUsed
	{
		set
		{
			// Used cells are grayed and made unclickable. Clearing the flag removes the gray but
			// leaves the collider as it was, so ResetUsed is what re-enables clicks.
			grayPower.IsGray = value;
			if (mCollider != null)
			{
				if (value)
				{
					mCollider.enabled = false;
				}
				else
				{
					mCollider.enabled = mCollider.enabled;
				}
			}
		}
	}
}
