/*
 * Exposes the single Transform a track acts on, read-only.
 */
using UnityEngine;

namespace CinemaDirector
{
	public interface IActorTrack
	{
		Transform Actor
		{
			get;
		}
	}
}
