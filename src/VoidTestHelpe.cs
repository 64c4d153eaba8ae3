/*
 * Takes the first {…} placeholder of an ability description, has UIHelper evaluate it for the
 * level, forces "0" at level 0, and appends "%" if the description contains one.
 */
using Destiny.Framework;
using Destiny.Game;
using System;

public static class VoidTestHelpe
{
    public static string GetBuffAttDesc(Ability ability, int level, bool ignoreBasic = false)
    {
        string str = ability.Data.Description;
        if (str.IndexOf('{') == -1)
        {
            return string.Empty;
        }
        string pattern = str.Substring(str.IndexOf("{"));
        // With no closing brace, IndexOf gives -1, so the length is 0 and the pattern is empty.
        pattern = pattern.Substring(0, pattern.IndexOf('}') + 1);
        string value = UIHelper.GetAbilityDescription(pattern, level, ignoreBasic);
        if (level == 0)
        {
            value = "0";
        }

        if (str.IndexOf('%') != -1)
            value += "%";
        return value;
    }
}
