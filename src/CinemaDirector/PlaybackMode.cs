/*
 * Names four playback settings; Disabled is 0, the default value.
 */
namespace CinemaDirector
{
	public enum PlaybackMode
	{
		Disabled,
		Runtime,
		EditMode,
		RuntimeAndEdit
	}
}
