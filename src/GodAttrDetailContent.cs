/*
 * Fills the deity attribute detail panel from a Pet. Level attributes go onto one board, rune suit
 * attributes onto a second, and suit traits onto a third. The layouts are then repositioned over
 * several frames. Rows come from the pooled listCacheItem through GetItem, using one running index
 * across both attribute boards so that no pooled row is handed to two boards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Destiny;
using Destiny.Framework;
using Destiny.Game;

public class GodAttrDetailContent : EffectAnimator
{
    public UILabel txtTitle;

    public UITable tableBoardOuter;
    public GodDetailAttBoard godAttBoard;
    public GodDetailAttBoard godRuneAttBoard;
    public GodDetailRuneTraitBoard godRuneTraitBoard;

    private List<GodAttrDetailItem> listCacheItem = new List<GodAttrDetailItem>();

    void Start()
    {
        txtTitle.text = TranslationHelper.Translate("Msg_TSSXXQ");
        godAttBoard.Title = TranslationHelper.Translate("Msg_TSSX");
    }


    public void RenewAttribute(Destiny.Game.Pet pet)
    {
        if (pet == null)
            return;

        godAttBoard.Reset();
        godRuneAttBoard.Reset();

        // Shared by both loops and never reset between them: with 5 level attributes and 3 rune
        // attributes, level rows take pool slots 0–4 and rune rows take 5–7.
        int index = 0;

        var attList = PetHelper.GetPetLevelAttributeList(pet.Data, pet.Level);
        int attListCount = attList.Count;
        for (int i = 0; i < attListCount; i++)
        {
            var att = CollectionHelper.Get(attList, i);

            var obj = GetItem(index);
            obj.SetAtt(att);
            godAttBoard.AddAttItem(obj);
            index++;
        }
        godAttBoard.Reposition();

        int suitID = pet.RuneSuitID;
        // A suit ID of 0 means no suit is set on the pet, so the first entry of the pet's
        // configured SuitList is shown instead.
        if (suitID == 0)
        {
            suitID = CollectionHelper.Get(pet.Data.SuitList, 0);
        }
        var suitSource = SourceCache<RuneSuitSource>.GetSource(suitID);
        if (suitSource == null)
            return;

        godRuneAttBoard.Title = suitSource.Name + TranslationHelper.Translate("Msg_FWSX"); ;
        var atList = PetHelper.GetPetRuneAttList(pet);
        attListCount = atList.Count;
        for (int i = 0; i < attListCount; i++)
        {
            var att = CollectionHelper.Get(atList, i);

            var obj = GetItem(index);
            obj.SetAtt(att);
            godRuneAttBoard.AddAttItem(obj);
            index++;
        }
        godRuneAttBoard.Reposition();
        // Can be null when the pet holds no entry for the chosen suit, for instance when suitID
        // came from the SuitList fallback.
        var suit = pet.RuneSuitList.Find(t => t.RuneSuitID == suitID);

        godRuneTraitBoard.RenewData(suit, suitSource, pet.Level);

        
        StartCoroutine(yieldToRefresh());
    }

    /// <summary>
    /// Repositions the inner boards one frame apart before the outer table, so the table lays out
    /// boards whose sizes have already settled.
    /// </summary>
    IEnumerator yieldToRefresh()
    {
        godAttBoard.Reposition();
        yield return null;
        godRuneAttBoard.Reposition();
        yield return null;
        tableBoardOuter.Reposition();
    }


    private GodAttrDetailItem GetItem(int index)
    {
        GodAttrDetailItem obj = UnityHelper.CreateComponent(listCacheItem, index, prefab_item, tableBoardOuter.transform);
        // Each pooled row starts from zero local position and rotation, so its placement is left
        // to the board layout.
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
        return obj;
    }


    private string prefab_item = "UI/Components/God/GodAttrDetailItem";
    public HeroAttrDetailTip AttrDetailTip
    {
        get
        {
            // Every read calls CreateContent with the hero tip prefab under this transform.
            var tip = UnityHelper.CreateContent<HeroAttrDetailTip>(this, "UI/Components/Hero/HeroAttrDetailTip", transform);
            return tip;
        }
    }
}
