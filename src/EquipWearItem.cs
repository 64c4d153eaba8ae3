/*
 * List cell that compares a candidate equipment piece with what a hero already wears in the same
 * slot. SetData stores the EquipWear_UI record and redraws the cell. The redraw shows the hero,
 * finds the worn piece in the matching position, and shows that piece's icon with a percentage
 * loss or gain in fighting strength. Pressing the wear button passes the stored record to
 * OnWearClick, which the owner must assign.
 */
using UnityEngine;
using Destiny.Game;
using System;

public class EquipWearItem : LoopItem{

	public HeroContentItem HeroContent;
	public ItemIcon ItemIcon;
	public GameObject DownResultObj;
	public GameObject UpResultObj;
	public UILabel TxtDownResult;
	public UILabel TxtUpResult;
	public GameObject BtnWear;

	public EquipWear_UI Data;

	public Action<EquipWear_UI> OnWearClick;

	void Start(){
		UIEventListener.Get(BtnWear).onClick = onClick;
	}

	public override void SetData (object obj)
	{
		Data = (EquipWear_UI)obj;

		RefreshDisplay();
	}

	private void RefreshDisplay() {
		HeroContent.SetData(Data.HeroData.ToUIData() as Hero_UI);

		var size = Data.HeroData.EquipList.Count;
        var hasEquip = false;

        for (int i = 0; i < size; i++)
        {
            Equip curEquip = Data.HeroData.EquipList[i];
            // Only the first worn piece whose position matches the candidate's slot is used,
            // because the loop breaks after it.
            if (curEquip.Position == Data.EquipItem.Data.EquipPosition) {
                ItemIcon.SetData(new Item { ItemID = curEquip.ItemID, Number = 1 });

                var heroEquipFighting = FightingHelper.GetFighting(curEquip);
                var curEquipFighting = FightingHelper.GetFighting(Data.EquipItem);
                
                if (heroEquipFighting > curEquipFighting) {
                    // This is the loss relative to the worn piece, rounded by Convert.ToInt32: a
                    // worn piece of 200 and a candidate of 150 give 50*100/200 = 25, shown as 25%.
                    var result = Convert.ToInt32((heroEquipFighting - curEquipFighting) * 100d / heroEquipFighting);
                    NGUITools.SetActive(DownResultObj, true);
                    NGUITools.SetActive(UpResultObj, false);
                    TxtDownResult.text = result + "%";
                } else {
                    // If the worn piece has 0 strength no percentage is computed and the result is 0.
                    var result = heroEquipFighting > 0 ? Convert.ToInt32((curEquipFighting - heroEquipFighting) * 100d / heroEquipFighting) : 0;

                    // On equal strength both indicators are hidden.
                    if (result > 0) {
                        NGUITools.SetActive(UpResultObj, true);
                        NGUITools.SetActive(DownResultObj, false);
                        TxtUpResult.text = result + "%";
                    } else {
                        NGUITools.SetActive(UpResultObj, false);
                        NGUITools.SetActive(DownResultObj, false);
                    }
                }

                hasEquip = true;
                break;
            }
        }

        // For an empty slot the icon is cleared and neither indicator is shown.
        if (!hasEquip) {
            ItemIcon.SetData(null);
            NGUITools.SetActive(UpResultObj, false);
            NGUITools.SetActive(DownResultObj, false);
            TxtUpResult.text = string.Empty;
        }
		
    }

    private void onClick(GameObject go) {
        // A click before SetData, or with no listener assigned, does nothing.
        if (Data != null && OnWearClick != null) {
            OnWearClick(Data);
        }
    }
}
