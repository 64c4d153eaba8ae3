/*
 * Shows one destiny in battle: SetData sets the icon from the data and picks this object's frame
 * sprite from Destiny2Manager.Index at the given position, plus one. Null data leaves both sprites
 * unchanged.
 */
using UnityEngine;

namespace Destiny.Game
{
    public class BattleDestinyItem2Show : MonoBehaviour
    {
        public UISprite SpriteIcon;

        private UISprite borderSprite;

        //构造函数

        public BattleDestinyItem2Show()
        {
 
        }
        void Awake()
        { 
            borderSprite = GetComponent<UISprite>();
        }
        public void SetData(DestinyData pData,int pIndex)
        {
            if (pData == null) return;
            UIHelper.SetIcon(SpriteIcon, pData.Icon);
            UIHelper.SetIcon(borderSprite, string.Format("skillFrame_{0}", Destiny2Manager.Index[pIndex] + 1));
        }
    }
}
