
namespace Destiny.Game
{
    /// <summary>
    /// The energy a pet gathers in battle to cast its ability.
    /// </summary>
    public class PetEnergyController
    {
    }
}
