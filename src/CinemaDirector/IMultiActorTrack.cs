/*
 * Exposes the list of Transforms a track acts on; getter only, no setter.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CinemaDirector
{
	public interface IMultiActorTrack
	{
		List<Transform> Actors
		{
			get;
		}
	}
}
