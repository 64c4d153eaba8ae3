using UnityEngine;

namespace Destiny.Game
{
    //装备位置
    public enum EquipPosition
    {
        /// <summary>
        /// Unknown is 0, so the slots run from Weapon = 1 to Six = 6.
        /// </summary>
        Unknown = 0,
        Weapon,//武器
        Helmet,//头盔
        Armor,//铠甲
        Foot,//鞋
        Ornament,//饰品
        Six//六号
    }
}
