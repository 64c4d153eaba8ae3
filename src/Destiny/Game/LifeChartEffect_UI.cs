/*
 * One life chart effect: a star flag, a feature ID and an attribute.
 */
using Destiny.Framework;

namespace Destiny.Game
{
	public class LifeChartEffect_UI
	{
		public bool IsStar;
		public int FeatureID;
        public AttributeValue Attribute;
	}
}
