/*
 * Pairs a MiJing display with its source definition.
 */
using Destiny.Framework;

namespace Destiny.Game
{
	public class MiJingDisplay_UI
	{
		public MiJingDisplay Display;
		public MiJingSource Source;
	}
}
