/*
 * Deity picker: RefreshGodList builds one item per owned pet, then centers on the formation's
 * current deity or, failing that, on the first child. Centering fires onGridCenter, which selects
 * that item and rebuilds its stone-config rows. Confirm reports the selected pet ID through
 * OnGodChoosed and closes the panel, unless the item is locked. While bound to ClientNotifier from
 * Start to OnDestroy, it refreshes the config rows when the selected pet's config is applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// 阵型中选神展示面板
/// </summary>
public class FormationGodContent : EffectAnimator
{
    public UIGrid gridGodOuter; // 特殊神祗列表
    public UIGrid GridConfigOuter; // 神祗配置列表
    public UIScrollView mConfigScroller;  //当前配置滚动 用来处理刷新滚动置顶
    public GameObject BtnChoose;  // 确定按钮

    public Action<int> OnGodChoosed;
    public Action<bool> OnContentHide;

    public List<FormationGodItem> ListGodItem = new List<FormationGodItem>();
    public List<GodConfigureItem> listSetItem = new List<GodConfigureItem>();

    /// <summary>
    /// The only item with IsSelected set.
    /// </summary>
    private FormationGodItem currentGodItem;

    private UICenterOnChild centerOnChild;

    public FormationType FormationType;

    /// <summary>
    /// Pet to center on; it is set by RefreshGodList.
    /// </summary>
    private int curFormationPet;

    protected override void Awake()
    {
        base.Awake();
        centerOnChild = gridGodOuter.GetComponent<UICenterOnChild>();
        // Centering is how an item gets selected, so the grid needs a UICenterOnChild component.
        centerOnChild.onCenter = onGridCenter;
    }

    void Start()
    {
        UIEventListener.Get(BtnChoose).onClick = OnPetChooseClick;
        ClientNotifier.GetInstance().Bind<FormationGodContent>(this);

        // Also centers here, since RefreshGodList can run before Start when the picker has just
        // been created.
        goToChoosedGod();
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<FormationGodContent>(this);
    }

    public void RefreshGodList(int formationPet)
    {
        curFormationPet = formationPet;


        List<int> petIDList = PetHelper.GetPetIDList(LocalCache.Gamer);
        List<PetSource> petList = petIDList.Select(t => SourceCache<PetSource>.GetSource(t)).ToList();
        UnityHelper.ReShow(ListGodItem, petList,
            GetGodItem);

        // In scuffle ranked matches, every item is shown in its max state.
        if (FormationType == FormationType.RankingMatchScuffle)
        {
            for (int i = 0; i < this.ListGodItem.Count; ++i)
            {
                this.ListGodItem[i].SetMaxState();
            }
        }

        // The grid is repositioned before centering so that item positions are current.
        gridGodOuter.Reposition();

        goToChoosedGod();
    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();
        goToChoosedGod();
    }

    /// <summary>
    /// Falls back to the first grid child when the current pet is not listed; with an empty grid
    /// nothing happens.
    /// </summary>
    private void goToChoosedGod()
    {
        FormationGodItem goItem = ListGodItem.Find(t => t.PetID == curFormationPet);
        if (goItem == null)
        {
            List<Transform> childList = gridGodOuter.GetChildList();
            goItem = childList.Count > 0 ? childList.Get<Transform>(0).GetComponent<FormationGodItem>() : null;
        }

        if (goItem != null)
        {
            centerOnChild.Recenter();

            // 调用接口， 选中 重新渲染上面的技能列表
            centerOnChild.CenterOn(goItem.transform);
        }
    }

    /// <summary>
    /// Deselects the previous item, selects the new one and rebuilds its config rows; an unowned
    /// pet gets an empty list.
    /// </summary>
    private void renewCurrentGod(FormationGodItem _currentGod)
    {

        // Re-centering on the current item also rebuilds the configuration list.
        if (_currentGod == null) { return; }

        if (currentGodItem != null)
        {
            currentGodItem.IsSelected = false;
        }

        currentGodItem = _currentGod;
        currentGodItem.IsSelected = true;

        int petID = _currentGod.PetID;
        Pet pet = PetHelper.GetPet(LocalCache.Gamer, petID);
        List<PetStoneConfig_UI> curUIConfigList = pet != null ?
            PetUIHelper.RenewPetConfigList(pet.ConfigList, petID) : new List<PetStoneConfig_UI>();

        UnityHelper.ReShow(listSetItem, curUIConfigList, GetConfigItem);

        GridConfigOuter.Reposition();

        this.mConfigScroller.gameObject.SetActive(false);
        this.mConfigScroller.gameObject.SetActive(true);
    }

    private void OnGodItemClick(FormationGodItem godItem)
    {
    }

    /// <summary>
    /// In scuffle mode the tip shows a deep clone with all runes at level 1: a pet with no suits
    /// gets its source's first suit, and otherwise each suit's runes are replaced. The clone leaves
    /// the stored pet unchanged.
    /// </summary>
    private void OnGodDetailClick(GodConfigureItem item)
    {
        GodConfigureTipPanel godConfigPanel = item.TipGodConfig;

        GodConfigureTipPanel gConfig = godConfigPanel;
        Pet pet = PetHelper.GetPet(LocalCache.Gamer, item.myConfig.PetID);
        if (FormationType == FormationType.RankingMatchScuffle)
        {
            pet = pet.DeepClone();
            PetSource petSource = SourceCache<PetSource>.GetSource(pet.PetID);

            if (pet.RuneSuitList.Count == 0)
            {
                PetRuneSuit runeSuit = new PetRuneSuit();
                runeSuit.RuneSuitID = petSource.SuitList.FirstOrDefault();
                runeSuit.RuneList = runeSuit.Data.RuneList.Select(a=>new PetRune { RuneID = a, Level = 1 }).ToList();
                pet.RuneSuitID = runeSuit.RuneSuitID;
                pet.RuneSuitList.Add(runeSuit);
            }
            else
            {
                for (int i = 0; i < pet.RuneSuitList.Count; ++i)
                {
                    pet.RuneSuitList[i].RuneList = pet.RuneSuitList[i].Data.RuneList.Select(a => new PetRune { RuneID = a, Level = 1 }).ToList();
                }
            }
        }

        gConfig.RenewData(pet, item.myConfig.Index);

        Tip.ShowContent(gConfig.gameObject, item.btnDetail.gameObject, TipPosition.LeftAbreast);

    }
    //点击确定
    private void OnPetChooseClick(GameObject go)
    {
        // With nothing selected, confirm does nothing; a locked deity shows a message and keeps
        // the panel open.
        if (currentGodItem == null) { return; }

        if (currentGodItem.IsLocked)
        {
            UIManager.ShowTransMessage(this, "Msg_GodLock");
        }
        else
        {
            if (OnGodChoosed != null) { OnGodChoosed(currentGodItem.curPet.PetID); }

            Close();
        }
    }

    private void onGridCenter(GameObject go)
    {
        if (go == null) { return; }

        FormationGodItem godItem = go.GetComponent<FormationGodItem>();
        if (godItem == null) { return; }

        renewCurrentGod(godItem);
    }

    /// <summary>
    /// 神祗应用配置
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.PetApplyStoneConfig)]
    public void OnPetApplyStoneConfig(GameEvent evt)
    {
        int petID = evt.GetInt(0);

        // Events for pets other than the selected one are ignored.
        if (this.currentGodItem == null || this.currentGodItem.PetID != petID) { return; }

        listSetItem.ForEach(t => { t.RenewStatusData(); });
    }

    /// <summary>
    /// Factory that ReShow calls to create missing items.
    /// </summary>
    private FormationGodItem GetGodItem(int index)
    {
        FormationGodItem item = UnityHelper.CreateComponent<FormationGodItem>(ListGodItem, index, "UI/Components/Formation/FormationGodItem", gridGodOuter.transform);
        item.OnItemClick = OnGodItemClick;
        return item;
    }

    private GodConfigureItem GetConfigItem(int index)
    {
        GodConfigureItem item = UnityHelper.CreateComponent<GodConfigureItem>(listSetItem, index, "UI/Components/Formation/GodConfigureItem", GridConfigOuter.transform);
        item.OnDetailClick = OnGodDetailClick;
        return item;
    }
}
