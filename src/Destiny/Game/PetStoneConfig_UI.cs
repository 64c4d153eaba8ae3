/*
 * Describes one saved stone setup for a pet, with a display name and a flag for whether it is the
 * pet's current setup.
 */
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
	public class PetStoneConfig_UI
	{
		public int PetID;

		public int Index;

		public string Name;

		public string PetTitle
		{
			get{
				PetSource petSource = SourceCache<PetSource>.GetSource(this.PetID);
				return petSource == null ? string.Empty + TranslationHelper.Translate("Msg_TSnn") + string.Empty :petSource.PetTitle;
			}
		}
		
		public string ConfigName
		{
			get{
				// Without a custom Name, the label joins the pet title, a translated word and
				// Index plus one, so Index 0 shows as number 1.
				return string.IsNullOrEmpty(this.Name) ? string.Empty + this.PetTitle + string.Empty + TranslationHelper.Translate("Msg_PZ") + string.Empty + (Index + 1) + string.Empty : this.Name;
			}
		}

		public PetStoneConfigStatus Status;

		public List<PetStone> StoneList = new List<PetStone>();

		public bool IsCurrentSet
		{
			get{
				Pet pet = PetHelper.GetPet(LocalCache.Gamer,this.PetID);
				// Current when the pet exists and its CurrentConfig equals Index.
				return pet != null && pet.CurrentConfig == this.Index;
			}
		}
	}
}
