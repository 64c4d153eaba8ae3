/*
 * Shows a gained-pet popup. SetData raises the static IsDisplay flag, then fills the name and
 * sprites, and CloseNotify lowers the flag again.
 */
using Destiny.Game;
using UnityEngine;

public class GainGodContent : EffectAnimator
{
    public static bool IsDisplay;
    public UILabel TxtPetName;
    public UISprite PetCoreSprite;
    public UISprite PetTypeSprite;
	
	public void SetData(Pet pet)
	{
        // The flag is raised before the null check, so a null pet still counts as displayed.
        IsDisplay = true;
	    if (pet == null)
	        return;
        TxtPetName.text = pet.Data.Name;
        int petId = pet.PetID;
        // Pads single digits, so pet ID 7 gives "07" and the sprite "god_core_07".
        string perfix = petId >= 10 ? petId.ToString() : "0" + petId;
        PetCoreSprite.spriteName = "god_core_"+ perfix;
        PetTypeSprite.spriteName = "god_type_" + perfix;
    }

    public override void CloseNotify()
    {
        base.CloseNotify();
        IsDisplay = false;
    }
}
