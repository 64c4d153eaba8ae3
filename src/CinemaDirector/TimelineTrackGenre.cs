/*
 * Track kinds, numbered implicitly from GlobalTrack (0) to ShotTrack (4).
 */
namespace CinemaDirector
{
	public enum TimelineTrackGenre
	{
		GlobalTrack,
		ActorTrack,
		MultiActorTrack,
		CharacterTrack,
		ShotTrack		
	}
}
