/*
 * Shows a special activity's date range and one row for each [a]...[/a] segment found in its
 * description. RenewData needs both the player's activity and its source to exist, since sp and
 * spSource are used without checks. Rows are laid out through the Repos coroutine, which waits two
 * frames before repositioning the table.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using Destiny.Core;
using Destiny.Framework;


	public class OnlyShowTab : MonoBehaviour
	{
	    public UILabel TimeSpan;
	    public UILabel TimeLabel; 
	    public List<OnlyShowItem> ItemList; 
	    public Transform Outer;
	    public int SpecialActivityID = 13;

	    private ActivityHallContent _controller;

	    public void SetController(ActivityHallContent controller)
	    {
	        _controller = controller;
	    }

	    void Start()
	    {
	        TimeSpan.text = TranslationHelper.Translate("Msg_HDSJ")+"：";
	        StartCoroutine(Repos());
	    }

	    public void RenewData()
	    {
	        Destiny.Game.SpecialActivity sp = LocalCache.Gamer.SpecialActivityList.Find(a => a.SpecialActivityID == SpecialActivityID);
	        // Arguments 2 to 5 are the month and day numbers and 0 and 1 are the translated units,
	        // giving start month, unit, day, unit, a hyphen, then the same for the end.
	        TimeLabel.text = string.Format("{2}{0}{3}{1}-{4}{0}{5}{1}", TranslationHelper.Translate("Msg_YUE"), TranslationHelper.Translate("Msg_RI"), sp.StartTime.Month, sp.StartTime.Day, sp.EndTime.Month, sp.EndTime.Day);

	        Destiny.Game.SpecialActivitySource spSource = SourceCache<Destiny.Game.SpecialActivitySource>.GetSource(SpecialActivityID);

	        string desc = spSource.Description;
	        List<string> strs = new List<string>();
	        try
	        {
	            // The lazy match makes each [a]...[/a] pair its own entry, so "[a]x[/a] y
	            // [a]z[/a]" gives two rows. '.' does not match a newline, so a segment that spans
	            // lines is not matched.
	            System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(desc, @"\[a\].*?\[/a\]");
	            for (int i = 0, max = mc.Count; i < max; i++)
	            {
	                strs.Add(mc[i].Value);
	            }
	        }
	        catch (Exception e)
	        {
	            // An exception here is logged and the rows are rebuilt from whatever strs holds.
	            Logger.Log(e.ToString());       
	        }
	        UnityHelper.ReShow(ItemList, strs, _getCpn);
	        // Unity cannot start a coroutine on an inactive object, so this only runs while
	        // active; Start covers the first showing.
	        if (isActiveAndEnabled == true)
	        {
	            StartCoroutine(Repos());
	        }
	    }


	    private IEnumerator Repos()
	    {
	        // Two frames pass before the table is repositioned.
	        yield return null;
	        yield return null;
	        Outer.gameObject.RepositionUITable();
	    }

	    private OnlyShowItem _getCpn(int index)
	    {
	        OnlyShowItem cpn = UnityHelper.GetOrCreateNewComponent(ItemList, index, delegate
	        {
	            GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Activity/Components/OnlyShowItem", 0f, 0f, 0f);
	            go.transform.parent = Outer;
	            go.transform.localPosition = Vector3.zero;
	            go.transform.localScale = Vector3.one;
	            go.transform.localRotation = Quaternion.Euler(Vector3.zero);
	            OnlyShowItem oc = go.GetComponent<OnlyShowItem>();
	            return oc;
	        });
	        return cpn;
	    }
	}
