
namespace Destiny.Game
{
    /// <summary>
    /// The energy a pet gathers in battle to cast its ability.
    /// </summary>
    public class PetEnergyController
    {
        // Battle turns a pet gathers energy for before its ability is ready.
        const int TurnsToFull = 300;

        int energy;

        /// <summary>
        /// Set while the energy display is to stay hidden.
        /// </summary>
        public bool needHide;

        public bool FullEnergy
        {
            get { return energy >= TurnsToFull; }
        }

        public void DoPerTurn()
        {
            if (energy < TurnsToFull)
            {
                energy++;
            }
            needHide = false;
        }

        public void ClearEnergy()
        {
            energy = 0;
        }

        public void ToHideUI()
        {
            needHide = true;
        }
    }
}
