/*
 * Presents a newly gained god from its source record. SetData builds a level-zero Pet for the tip
 * panel and swaps in a freshly loaded god model under GodOuter. It then fills stone icons for
 * slots that have an unlock stone and sets the labels and type sprite. Holding the type sprite
 * shows the skill tip panel, and holding a stone shows a stone tip that hides on release. The
 * object survives scene loads and opens without the base in-animation.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GainNewGodContent : EffectAnimator
{
    public Transform GodOuter;
    public UILabel txtGodTitle;
    public UILabel txtGodName;
    public UILabel txtGodDesc;
    public UISprite spGodType;
    public List<GainGodStoneIcon> ListStone;
    public GodSkillTipPanel tipPanel;
    public ButtonClose BgClose;

    protected override void Awake()
    {
        // Set before base.Awake so the base setup already sees that there is no in-animation.
        HasInAnimator = false;
        base.Awake();
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        mAnimator.Play("Idle");
        UIEventListener.Get(spGodType.gameObject).onPress = onIconPress;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Hides any tip left open by a press that was still held when the panel went away.
        Tip.Hide();
    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();
        SystemLockHelper.DisplayUnlockGuide(1);
    }

    AbilitySource curAbility;
    RoleAbility tipData;
    Pet mPet;
    public void SetData(PetSource petData)
    {
        if (petData == null) return;

        // A fresh level-zero Pet lets the tip panel show the god as newly gained, not as any owned
        // pet's progress.
        mPet = new Pet() {PetID = petData.PetID, Level = 0 };

        renewGodModel(petData);
        renewStone(petData);

        txtGodTitle.text = petData.PetTitle;
        txtGodName.text = petData.Name;
        txtGodDesc.text = petData.Description;
        spGodType.spriteName = "god_type_" + petData.Icon;

        curAbility = SourceCache<AbilitySource>.GetSource(petData.AbilityIDAttack);

        tipPanel.RenewData(mPet);
    }

    void renewStone(PetSource petSource)
    {
        // Slots whose UnlockStoneID is 0 are skipped. The n-th remaining slot fills the n-th icon
        // in ListStone, so three valid slots use icons 0 to 2.
        List<PetStoneData> valideStoneList = petSource.StoneDataList.FindAll(t => t.UnlockStoneID != 0);

        for(int i = valideStoneList.Count, n=0; n<i; n++)
        {
            GainGodStoneIcon icon = CollectionHelper.Get(ListStone, n);
            icon.SetIcon(CollectionHelper.Get(valideStoneList, n).Data);
            icon.OnStonePress = OnStonePress;
        }
    }

    void renewGodModel(PetSource petSource)
    {
        // Clearing first keeps only one god model under GodOuter after repeated SetData calls.
        UnityHelper.RemoveAllChildren(GodOuter);
        Transform god = GetGod(petSource.Icon);
        god.parent = GodOuter;
        god.localPosition = Vector3.zero;
        god.localScale = Vector3.one;
    }

    Transform GetGod(string icon)
    {
        // The prefab path is built from the pet's Icon string, so Icon "3" loads
        // "UI/Components/God/God_3".
        GameObject godObj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/God/God_" + icon);
        return godObj.transform;
    }

    void OnStonePress(int stoneID,int position, GameObject go, bool isPress)
    {
        if (!isPress)
        {
            Tip.Hide();
            return;
        }
        StoneSource slotData = SourceCache<StoneSource>.GetSource(stoneID);
        Tip.ShowStoneTip(slotData, true, -1, go, TipPosition.Crosswise);
    }
    void onIconPress(GameObject go, bool isPress)
    {
        // The panel stays active only while the sprite is held down.
        UnityHelper.SetGOActive(tipPanel, isPress);
    }
}
