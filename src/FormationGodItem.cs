/*
 * One pet entry in a selectable grid. SetData takes a pet definition and checks whether the local
 * gamer owns that pet. It then shows a lock overlay, the pet's banner icon and its level, and
 * clicks reach OnItemClick only for owned pets.
 */
using System;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class FormationGodItem : MonoBehaviour, IDataFill
{
	public UISprite PetIcon;
	public UILabel TxtPetLevel;
	public Transform LockTrans;
	public Transform transSelect;
	public GameObject BtnIcon;
	public Action<FormationGodItem> OnItemClick;
	public Pet curPet;
	public PetSource petData;

	public int PetID
	{
		get
		{
			return (petData == null) ? 0 : petData.PetID;
		}
	}

	private void Start()
	{
		UIEventListener.Get(BtnIcon).onClick = OnItemIconClick;
	}

	public void SetData(object obj)
	{
		petData = (PetSource)obj;
		curPet = PetHelper.GetPet(LocalCache.Gamer, petData.PetID);
		// An unowned pet shows the lock at full scale. An owned pet hides the lock by scaling it
		// to zero.
		LockTrans.localScale = ((curPet == null) ? Vector3.one : Vector3.zero);
		UIHelper.SetIcon(PetIcon, "god_banner_" + petData.Icon, "god_banner_01", 0, 0);
		// An unowned pet shows level 0.
		TxtPetLevel.text = string.Empty + TranslationHelper.Translate("Msg_DJ") + string.Empty + ((curPet == null) ? 0 : curPet.Level);
	}

	public void SetMaxState()
	{
		TxtPetLevel.text = string.Empty + TranslationHelper.Translate("Msg_DJ") + string.Empty + GlobalVar.MaxPetLevel;
	}

	private void OnItemIconClick(GameObject go)
	{
		if (curPet != null && OnItemClick != null)
		{
			OnItemClick(this);
		}
	}

	/// <summary>
	/// This setter leaves the highlight untouched for locked items, so an unowned pet cannot be
	/// marked selected through it.
	/// </summary>
	public bool IsSelected
	{
		set
		{
			if (!IsLocked)
			{
				transSelect.localScale = ((!value) ? Vector3.zero : Vector3.one);
			}
		}
	}

	public bool IsLocked
	{
		get
		{
			return curPet == null;
		}
	}
}
