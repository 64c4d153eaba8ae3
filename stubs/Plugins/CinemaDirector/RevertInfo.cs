// Stand-in for the Cinema Director runtime's saved state of a revertable object, which src/CinemaDirector/ names.
namespace CinemaDirector
{
    public class RevertInfo
    {
    }
}
