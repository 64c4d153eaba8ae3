/*
 * An empty component that defines an empty constructor and an empty per-frame Update.
 */
using UnityEngine;

using Destiny.Framework;

namespace Destiny.Mijing
{
	public class MijingFinalResultContent : MonoBehaviour
	{	
		public MijingFinalResultContent()
		{
		}

		void Update()
		{
		}
	}
}
