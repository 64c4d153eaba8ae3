/*
 * Chapter definition with open, low-level, last-copy and quest flags, plus the level at which it
 * opens.
 */
namespace Destiny.Game
{
	public class ChapterSource_UI
	{
        public ChapterSource Source;

        public bool bOpen = false;
		
		public bool bLowLevel;

        public bool bLastCopy = false;

        public bool bHasQuest = false;

        public int openLevel = 0;
	}
}
