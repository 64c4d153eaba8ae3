/*
 * Fills a tooltip for one hero attribute. Reset clears the value and shows a prompt. Init shows
 * weapon-ability text copied from the item's label, or otherwise the attribute's current value,
 * display name and description. The title, when present, and the description use keys derived from
 * the attribute type.
 */
using System;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;
public class NewHeroAttrDetailTip	: MonoBehaviour {
    public UILabel txtTitle;
    public UILabel txtDescription;
    public UILabel curAttributeNum;

    public void Reset()
    {
        curAttributeNum.text = string.Empty;
        txtDescription.text = TranslationHelper.Translate("Msg_DJTMKYCKSXXQ");
    }

    public void Init(HeroAttrDetailItem data)
    {
        if (data.IsWeaponAbility)
        {
            curAttributeNum.text = data.AttName.text;
            curAttributeNum.color = Color.white;
            txtDescription.text = TranslationHelper.Translate("Msg_TGWQFMSJHDGXG");
        }
        else
        {
            curAttributeNum.color = new Color32(192, 155, 108, 255);

            AttributeData attibuteData = data.GetData;
            string curData;
            string curAttributeName;
            // The base value and the extra value are added together and printed with no decimals,
            // so 1234.6 becomes "1235".
            double val = data.GetData.Value+data.GetData.ExtraValue;
            curData = val.ToString("f0");
            
            if (attibuteData.Type == AttributeType.CriticalDamage_Percent)
            {
                // Critical damage is shown as 150 plus the sum divided by 100, to two decimals. A
                // sum of 2500 gives "175.00%".
                curData = (150 + (data.GetData.Value + data.GetData.ExtraValue) / 100.0).ToString("f2") + "%";
            }

            curAttributeName = TranslationHelper.Translate(attibuteData.Type.EnumToString());
            { 
                // Three types replace the display name with their own keys. The title and
                // description keys still come from the enum name.
                if (attibuteData.Type == AttributeType.CriticalChance)
                {
                    curAttributeName = TranslationHelper.Translate("CriticalRating");
                }else if(attibuteData.Type == AttributeType.HitChance)
                {
                    curAttributeName = TranslationHelper.Translate("Msg_HitTimes");
                }else if (attibuteData.Type == AttributeType.DodgeChance)
                {
                    curAttributeName = TranslationHelper.Translate("Msg_DODGE");
                }
            }

            // The title label is optional. Unity's bool conversion is false when it is unassigned
            // or destroyed.
            if (txtTitle)
            {
                txtTitle.text = TranslationHelper.Translate(attibuteData.Type.EnumToString());
            }
            txtDescription.text = TranslationHelper.Translate(attibuteData.Type.EnumToString() + "_Description");
            curAttributeNum.text = string.Format(TranslationHelper.Translate("Msg_DQ") + curAttributeName + "：" + curData);
        }
    }
}
