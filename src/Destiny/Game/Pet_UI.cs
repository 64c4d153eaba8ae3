/*
 * Wraps a pet with its config. The parameterless constructor leaves PetID at 0 and Pet null.
 */
namespace Destiny.Game
{
    public class Pet_UI
    {
        public Pet_UI()
        {

        }

        public Pet_UI(Pet pet)
        {
            PetID = pet.PetID;
            Pet = pet;
        }
 
        public int PetID { get; set; }
        /// <summary>
        /// 具体精灵
        /// </summary>
        public Pet Pet { get; set; }

        public PetSource Data
        {
            get
            {
                // Config is looked up by PetID on every access.
                return Destiny.Framework.SourceCache<PetSource>.GetSource(PetID);
            }
        }
    }
}
