/*
 * Two modes, Revert (0, the default) and Finalize (1), used by IRevertable.
 */
namespace CinemaDirector
{
	public enum RevertMode
	{
		Revert,		
		Finalize,
	}
}
