/*
 * Describes one hero appearance for display, keyed by HeroID and FashionID. Every property
 * resolves live: source data comes from the cache, ownership and wear state from HeroUIHelper, and
 * hero ownership from the local gamer. As a result, the values follow current state without this
 * object being rebuilt. A FashionID of 0 is treated as always owned.
 */
using System;
using Destiny.Framework;
namespace Destiny.Game
{
    public class Fashion_UI
    {
        public Fashion_UI(int heroID, int fashionID)
        {
            FashionID = fashionID;
            HeroID = heroID;
        }
		/// <summary>
        /// 外形SourceData
        /// </summary>
        public FashionSource Data
        {
            get { return SourceCache<FashionSource>.GetSource(FashionID); }
        }
        /// <summary>
        /// 英雄SourceData
        /// </summary>
        public HeroSource HeroData
        {
            get { return SourceCache<HeroSource>.GetSource(HeroID); }
        }
        /// <summary>
        /// 外形名称
        /// </summary>
        public string FashionName
        {
            get
            {
                // With no fashion definition, a translated fallback string is shown in place of a
                // name.
                return Data == null ? TranslationHelper.Translate("Msg_YSSZ") : Data.Name;
            }
        }
		/// <summary>
        /// 外形Icon资源路径
        /// </summary>
        public string FashionImgPath
        {
            get
            {
                // Without a definition, the hero's own icon is used, so icon "h1" gives
                // "WikiImg/h1_Wiki"; otherwise Img "f2" gives "WikiImg/Fashion/f2_Wiki".
                return Data == null ? "WikiImg/" + HeroData.MobData.Icon + "_Wiki" : "WikiImg/Fashion/" + Data.Img + "_Wiki";
            }
        }
        /// <summary>
        /// 是否拥有外形
        /// </summary>
        public bool HasActive
        {
            get 
            {
                // ID 0 counts as owned without asking HeroUIHelper.
                return FashionID == 0 ? true : HeroUIHelper.GetFashion(HeroID, FashionID) != null; 
            }
        }
        /// <summary>
        /// 是否穿着当前外形
        /// </summary>
        public bool HasWear
        {
            get { return HeroUIHelper.HasWearFashion(HeroID, FashionID); }
        }
        /// <summary>
        /// 是否拥有英雄
        /// </summary>
        public bool HasHero
        {
            get { return HeroHelper.GetHero(LocalCache.Gamer, HeroID, false) != null; }
        }
        /// <summary>
        /// 外形
        /// </summary>
        public Fashion Fashion
        {
            get { return HeroUIHelper.GetFashion(this.HeroID, this.FashionID); }
        }
        public int FashionID;
        public int HeroID;
        /// <summary>
        /// 过期时间
        /// </summary>
        public DateTime ExpiredTime
        {
            // Returns DateTime.MinValue when the gamer does not have this fashion.
            get { return this.Fashion == null ? DateTime.MinValue : this.Fashion.ExpiredTime; }
        }
    }
}
