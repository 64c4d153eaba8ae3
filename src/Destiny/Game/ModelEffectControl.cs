/*
 * Caches every CFX_AutoDestructShuriken under a model and shows or hides their GameObjects
 * together.
 */
using UnityEngine;

namespace Destiny.Game
{
	public class ModelEffectControl 
	{
		CFX_AutoDestructShuriken[] effects;
		bool isShown = false;
		
		public ModelEffectControl(Transform model)
		{
			effects = model.GetComponentsInChildren<CFX_AutoDestructShuriken>();
			// The effects are assumed visible at construction, so the first show call does
			// nothing.
			isShown = true;
		}

		public void ShowOrHide_Effects(bool toShow)
		{
			if (effects == null) return;

			if (isShown == toShow) return;

			for (int ii = 0, len = effects.Length; ii < len; ii++) 
			{
				effects[ii].gameObject.SetActive(toShow);
			}

			isShown = toShow;
		}
	}
}
