/*
 * Edits the five hero slots of one formation group. RenewData loads the player's saved hero IDs
 * for the group into mHeroList and then selects a slot. A slot click, a hero click or a drag
 * between slots each edits mHeroList and calls renewHeroSet, which gives each placed hero the
 * requirement it satisfies, and renewHeroList, which lists candidates for the selected slot.
 * mPosition, mItemPosition and mHeroItem track the current slot and chosen hero, and Reset clears
 * them on enable. Closing is refused while slot 0 is empty and another slot is filled; otherwise
 * the ID list is sent as a comma-joined string.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;
using System;
using System.Linq;

public class HeroGroupSetContent : EffectAnimator
{
    #region properties
    public UILabel txtCaptain;
    public UILabel txtTip;
    public UILabel txtTitle;
    public UILabel txtName;
    public UIGrid gridRoleOuter;
    public List<HeroGroupItemPosition> listPositions;
    public UILabel txtNoneTips;
    public GameObject heroListObj;
    public UILabel txtHeroTitle;
    public UIGrid gridHeroOuter;
    public UIScrollView mHeroScroller;

    private List<FormationHeroItem> listHeroItems = new List<FormationHeroItem>();
    #endregion

    #region Fileds

    private Destiny.Game.GroupSource mGroupData;
    private List<BasicRoleRequirement> mRequirementList;
    private List<int> mHeroList;
    private HeroGroupItemPosition mItemPosition;
    private FormationHeroItem mHeroItem;
    private int mPosition;
    #endregion

    private void Start()
    {
        txtCaptain.text = TranslationHelper.Translate("Msg_DC");
        txtTip.text = TranslationHelper.Translate("Msg_HeroGroupSetCountTip");
        txtNoneTips.text = TranslationHelper.Translate("Msg_DJSFZYXQKSBJYS");

        // Every position slot reports clicks and drags to this panel, and each slot object is
        // expected to carry a HeroGroupDragContr.
        listPositions.ForEach(t => 
        {
            t.OnAddAction = onAddActionHandler;
            HeroGroupDragContr drag = t.GetComponent<HeroGroupDragContr>();
            drag.OnDragChange = OnDragChangeHandler;
        }
        );
    }

    private void OnEnable()
    {
        Reset();
    }

    public void RenewData(Destiny.Game.GroupSource source, int position)
    {
        Reset();

        mGroupData = source;
        txtName.text = source.Name;
        Destiny.Game.FormationGroup group = Destiny.Game.FormationGroupHelper.GetFormationGroup(LocalCache.Gamer, mGroupData.GroupID);
        // A group with no saved entry starts as five zeros, where 0 means empty. A shorter saved
        // list is padded, so [7, 9] becomes [7, 9, 0, 0, 0] and indices 0 to 4 stay valid.
        mHeroList = group == null ? new List<int>() { 0, 0, 0, 0, 0 } : new List<int>(group.HeroList);

        for (int i = 0; i < 5;i++)
        {
            if(mHeroList.Count <= i)
            {
                mHeroList.Add(0);
            }
        }

        renewHeroSet();
        onAddActionHandler(position);
    }

    private void Reset()
    {
        mHeroItem = null;
        if(mItemPosition != null)
        {
            mItemPosition.Selected = false;
        }
        mItemPosition = null;
        // -1 marks that no slot is selected, so onHeroItemClick ignores clicks until a slot is
        // chosen.
        mPosition = -1;
        mGroupData = null;

        if(mRequirementList != null)
        {
            mRequirementList.Clear();
        }

        if(mHeroList != null)
        {
            mHeroList.Clear();
        }
    }

    private void renewRoleSet()
    {
        List<Destiny.Game.BasicRoleRequirement> listRequirement = mGroupData.BasicRoleRequirementList.Get(0).ToRequirement();
        mRequirementList = listRequirement;
        int lcount = listPositions.Count;
        for (int i = 0; i < lcount; i++)
        {
            HeroGroupItemPosition item = listPositions.Get(i);
            if (listRequirement.Count > i)
            {
                UnityHelper.SetGOActive(item, true);
                item.SetData(listRequirement.Get(i));
            }
            else
            {
                UnityHelper.SetGOActive(item, false);
            }
        }
    }

    /// <summary>
    /// Matches each placed hero to the first unclaimed requirement containing its BasicRoleID and
    /// moves that requirement to the hero's slot; unmatched requirements then fill their own index.
    /// Example: with requirements [A, B] and a hero at slot 0 that only B accepts, B is set on slot
    /// 0. A moves to index 1, mRequirementList becomes [B, A] and the working list becomes [null,
    /// A], so the final loop sets A on slot 1.
    /// </summary>
    private void renewHeroSet()
    {
        List<Destiny.Game.Hero> list = Destiny.Game.HeroHelper.GetHeroList(LocalCache.Gamer, mHeroList, true, true);
        bool world = FormationGroupHelper.IsGroupActive( mGroupData.GroupID, list);

        List<BasicRoleRequirement> listRequirement = mGroupData.BasicRoleRequirementList.Get(0).ToRequirement();
        mRequirementList = mGroupData.BasicRoleRequirementList.Get(0).ToRequirement();
        int lcount = listPositions.Count;
        for (int i = 0; i < lcount; i++)
        {
            HeroGroupItemPosition item = listPositions.Get(i);
            if (list.Count > i)
            {
                Destiny.Game.Hero hero = list.Get(i);
                Destiny.Game.BasicRoleRequirement req = null;
                if (hero!=null)
                {
                    int r = hero.Data.BasicRoleID;
                    for (int j = 0; j < listRequirement.Count;j++)
                    {
                        BasicRoleRequirement re = listRequirement[j];
                        if (re != null && FormationGroupHelper.Contains(re, r))
                        {
                            req = re;
                            item.SetData(req);
                            if (j != i)
                            {
                                listRequirement[j] = listRequirement[i];
                                mRequirementList[j] = mRequirementList[i]; 
                                mRequirementList[i] = req;
                            }
                            // Nulling the entry marks the requirement as used, so later heroes
                            // can't claim it and the final loop skips it.
                            listRequirement[i] = null;
                            break;
                        }
                    }
                }
                item.RenewData(hero);
            }
            else
            {
                item.RenewData(null);
            }

            // Passing mHeroList leaves placed heroes out when the add marker checks for
            // candidates.
            item.RenewState(mHeroList);
        }

        for (int i = 0; i < listRequirement.Count;i++)
        {
            HeroGroupItemPosition item  = listPositions.Get(i);
            Destiny.Game.BasicRoleRequirement req = listRequirement.Get(i);
            if (item != null && req != null)
            {
                item.SetData(req);
            }
        }
    }

    private void renewHeroList(Destiny.Game.BasicRoleRequirement require , List<int> ignoreIDList)
    {
        List<Destiny.Game.GroupHero_UI> listHero = FormationGroupHelper.GetRequirementHero(LocalCache.Gamer, require, ignoreIDList);

        UnityHelper.ReShow<FormationHeroItem,GroupHero_UI>(listHeroItems, listHero, _getItem);
        gridHeroOuter.Reposition();

        // Deactivating and reactivating the scroller runs its disable and enable handlers after
        // the item list changes.
        UnityHelper.SetGOActive(mHeroScroller, false);
        UnityHelper.SetGOActive(mHeroScroller, true);
    }

    #region Action

    private void onHeroItemClick(GameObject go)
    {
        FormationHeroItem item = go.GetComponent<FormationHeroItem>();
        if(item == null)
        {
            return;
        }

        // Only the five slot indices accept a hero.
        if(mPosition < 0 || mPosition > 4)
        {
            return;
        }

        if(item.HeroID != 0)
        {
            if(mHeroItem != null)
            {
                mHeroItem.SetSelected(false, false);
                // Clicking the hero that is already chosen toggles it off: the slot is emptied and
                // both views are rebuilt.
                if (mHeroItem == item)
                {
                    mHeroList[mPosition] = 0;
                    mHeroItem = null;
                    renewHeroSet();
                    Destiny.Game.BasicRoleRequirement curReq = mRequirementList.Get(mPosition);
                    renewHeroList(curReq,mHeroList);
                    mHeroItem = null;
                    return;
                }
            }

                

            mHeroItem = item;
            int selectHeroID = mHeroItem.HeroID;
            mHeroList[mPosition] = item.HeroID;
            renewHeroSet();
            Destiny.Game.BasicRoleRequirement require = mRequirementList.Get(mPosition);
            renewHeroList(require, mHeroList);
            // renewHeroList reshows the item list, so the chosen entry is found again by its saved
            // ID before it is marked selected.
            mHeroItem = listHeroItems.Find(t => t.HeroID == selectHeroID);
            mHeroItem.ResetUsed();
            mHeroItem.SetSelected(true, false);
        }
        else
        {
            // Entries with HeroID 0 carry a fragment ID instead, and clicking one opens the
            // material view for a single item of that fragment.
            UIManager.OpenMaterialFromList(new Destiny.Game.Item( item.HeroFragmentID, 1));
        }
    }
    #endregion

    #region HeroItem
    private void onAddActionHandler(int position)
    {
        onAddActionHandler(position, true);
    }

    /// <summary>
    /// When bDowm is true, as on a slot click, a hero already in the chosen slot is removed. The
    /// drag path passes false so that the swapped hero stays.
    /// </summary>
    private void onAddActionHandler(int position, bool bDowm)
    {
        mPosition = position;

        HeroGroupItemPosition posItem = listPositions.Get(position);
        if (posItem == null)
        {
            return;
        }

        if (mItemPosition != null)
        {
            mItemPosition.Selected = false;
        }

        mItemPosition = posItem;
        mItemPosition.Selected = true;
        if (bDowm && mItemPosition.HeroID != 0)
        {
            mHeroList[mPosition] = 0;
            mItemPosition.RenewData();
        }

        renewHeroSet();

        // The lookup runs after renewHeroSet has reordered mRequirementList, so it matches the
        // requirement the slot now shows.
        Destiny.Game.BasicRoleRequirement posRequirement = mRequirementList.Get(position);
        mHeroItem = null;
        renewHeroList(posRequirement, mHeroList);

        string label = "Msg_JGW";
        if (posRequirement.Type == Destiny.Game.BasicRoleRequirementType.BasicRole)
        {
            // A concrete role picks the title key by its RoleType, and a role type treats
            // BasicRoleID 1 as attack, matching the slots' sprite rule.
            label = posRequirement.BasicRole.RoleType == BasicRoleType.Attack ? "Msg_JGW" : "Msg_FSW";
        }
        else if(posRequirement.Type == Destiny.Game.BasicRoleRequirementType.BasicRoleType)
        {
            label = posRequirement.BasicRoleID == 1 ? "Msg_JGW" : "Msg_FSW";

        }

        txtHeroTitle.text = TranslationHelper.Translate(label) + TranslationHelper.Translate("Msg_YX");

        mHeroScroller.ResetPosition();
    }

    public override void Close(Action callBack = null)
    {
        // Find returns the first nonzero ID, or 0 if there is none. So [0, 12, 0, 0, 0] shows the
        // message and keeps the panel open, while all zeros or a filled slot 0 close normally.
        if (mHeroList.Find(i => i!=0) != 0 && mHeroList.Get(0) == 0)
        {
            UIManager.ShowTransMessage(this, "Msg_DZWZBKWK", false);
            return;
        }

        base.Close(callBack);
    }

    protected override void OnCloseAction()
    {
        base.OnCloseAction();

        if (mGroupData != null)
        {
            // For example, [12, 0, 5, 0, 0] is sent as "12,0,5,0,0" together with the group ID.
            // Nothing is sent once Reset has cleared mGroupData.
            string listID = string.Join(",", mHeroList.Select(i => i.ToString()).ToArray());
            ClientHelper.SendRequest(this, GameRequestType.RenewGroup, new object[] { mGroupData.GroupID, listID });
        }
    }

    #endregion

    private void OnDragChangeHandler(int sufacePos, int sourcePos)
    {
        HeroGroupItemPosition surfaceItemPos = listPositions.SingleOrDefault(p => p.Position == sufacePos);
        HeroGroupItemPosition sourceItemPos = listPositions.SingleOrDefault(p => p.Position == sourcePos);
        // The drop target's hero is captured before surfaceItemPos is overwritten; then heroes,
        // requirements and IDs are swapped between the two slots.
        Destiny.Game.Hero sourceHero = mHeroList[sufacePos] != 0 ? surfaceItemPos.HeroItem.HeroData : null;
        Destiny.Game.BasicRoleRequirement sourceReq = surfaceItemPos.GetData();
        surfaceItemPos.RenewData(sourceItemPos.HeroItem.HeroData);
        surfaceItemPos.SetData(sourceItemPos.GetData());
        sourceItemPos.RenewData(sourceHero);
        sourceItemPos.SetData(sourceReq);
        int temp = mHeroList.Get(sufacePos);
        mHeroList[sufacePos] = mHeroList.Get(sourcePos);
        mHeroList[sourcePos] = temp;
        // Reselecting the drop target without removal re-runs renewHeroSet and the candidate list,
        // and afterwards only its hero frame is highlighted.
        onAddActionHandler(sufacePos, false);

        listPositions.ForEach(t =>
        {
            t.SelectedHero = false;
        }
        );

        surfaceItemPos.SelectedHero = true;

    }

    #region Help
    FormationHeroItem _getItem(int index)
    {
        FormationHeroItem item = UnityHelper.CreateComponent<FormationHeroItem>(listHeroItems, index, "UI/Components/Formation/FormationHeroItem", gridHeroOuter.transform);
        item.HeroItemClick = onHeroItemClick;
        // Each created item is reset to the grid origin with no rotation before
        // gridHeroOuter.Reposition lays it out.
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        return item;
    }
    #endregion
}
