/*
 * Holds one chapter's config plus the stars already earned, and derives the chapter's total stars
 * and its entry level.
 */
namespace Destiny.Game
{
    public class ChapterData_UI
    {
        public ChapterData_UI()
        {

        }

        /// <summary>
        /// 数据源
        /// </summary>
        public ChapterSource Data { get; set; }

        /// <summary>
        /// 总星数
        /// </summary>
        public int TotalStar
        {
            get
            {
                // Each copy is worth three stars, e.g. 5 copies give 15; this requires Data to be
                // set.
                return Data.CopyList.Count * 3;
            }
        }

        /// <summary>
        /// 已经获取的星
        /// </summary>
        public int CurrentStar { get; set; }

        /// <summary>
        /// 需求等级
        /// </summary>
        public int RequireLevel
        {
            get
            {
                // Returns 0 when there is no chapter, an empty copy list, or when the first copy
                // is missing from the cache.
                if (Data == null || Data.CopyList.Count == 0)
                {
                    return 0;
                }

                // The chapter's required level is taken from its first copy only.
                CopySource source = Destiny.Framework.SourceCache<CopySource>.GetSource(Data.CopyList[0].CopyID);
                return source != null ? source.RequireLevel : 0;
            }
        }
    }
}
