/*
 * Groups a gamer ID, a slogan, a social gamer entry and a list of hero displays for showing one
 * gamer.
 */
using System.Collections.Generic;

namespace Destiny.Game
{
    public class GamerLicenceDisplay
    {
        /// <summary>
        /// 玩家ID
        /// </summary>
        public string GamerID;
        /// <summary>
        /// 宣言
        /// </summary>
        public string Slogan;
        public SocialGamer SocialGamer;
        public List<HeroDisplay> ListHeroDisplay;
    }
}
