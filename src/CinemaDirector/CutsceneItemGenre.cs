namespace CinemaDirector
{
	/// <summary>
	/// The genre of CutsceneItems
	/// 
	/// e.g GameObject, AudioClip, CameraShot, CurveData etc
	/// </summary>
	public enum CutsceneItemGenre
	{
		ActorItem,
		AudioClipItem,
		CameraShot,
		CurveClipItem,		
		GlobalItem,
		MecanimItem,
		MultiActorCurveClipItem,
		TransformItem,
		ComponentItem,
	}
}
