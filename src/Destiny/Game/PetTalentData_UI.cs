/*
 * A pet talent with its talent data and the pet's level.
 */
namespace Destiny.Game
{
	public class PetTalentData_UI
	{
		public PetTalent Talent;
		public PetTalentData TalentSource;
		public int PetLevel;
	}
}
