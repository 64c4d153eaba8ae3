/*
 * Shows a stone trait's name, then either a row of stars or the trait text as a time label.
 */
using UnityEngine;
using System.Collections.Generic;
using  Destiny.Game;
using Destiny.Framework;
using System;

public class WikiGodSkillAttrItem : MonoBehaviour
{
    public UILabel txtName;
    public List<UISprite> listStars;
    public UILabel txtTime;
	public void SetData(StoneTrait trait)
    {
        txtName.text = trait.TraitName;
        var len = listStars.Count;
        for (var i = 0; i < len; i++)
        {
            listStars.Get(i).transform.localScale = Vector3.zero;
        }

        if (trait.IsStar)
        {
            txtTime.text = string.Empty;
            // The integer after the first '}' sets the star count. With no '}', the whole text is
            // parsed, and int.Parse throws on text that is not a number. Example: text ending in
            // }3 shows the first three stars and hides the rest.
            string numStr = trait.TraitText.Substring(trait.TraitText.IndexOf('}') + 1);
            int num = int.Parse(numStr);
            for (int i = 0; i < len; i++)
            {
                if (num > i)
                {
                    listStars.Get(i).transform.localScale = Vector3.one;
                }
            }
        }
        else
        {
            txtTime.text = trait.TraitText;
        }
    }
}
