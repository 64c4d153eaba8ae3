/*
 * Draws one stone icon and its badges for several kinds of data and forwards taps on it. SetData
 * picks a renderer by the object's type. A Stone_UI draws an owned stone with new and used badges,
 * a PetStone_UI draws a pet's slot with its lock state, and a StoneSource just draws its icon.
 * Badges are mostly shown and hidden by scaling their transforms between zero and one, which
 * leaves their objects active. Click and press callbacks must be set before Start, which wires
 * only those present at that moment.
 */
using System;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class GodSkillItem : MonoBehaviour,IDataFill
{
    public UISprite IconSprite;
    public UISprite spGear;//卦位
    public UISprite ShadowSprite;
    public UILabel NameLabel;
    public UISprite spStonePet;//特殊符卡标识
    public UISprite spType;
    public ProgressBar barUnget;//未获得时进度条

    public GameObject TimeObj;
    public UILabel txtCooldown;
    public GameObject LockObj;


    public Transform transNews;
    public Transform transSelected;
    public Transform transUsed;

    public int stoneID;
    public int position;
    public Stone_UI stoneUI;

    public Action<int, int> OnStoneClick;
    public Action<int, int, GameObject, bool> OnStonePress;

    private bool showShadow;
    private bool isChoosed;
    
    private BoxCollider mCollider;

    void Awake()
    {
        // IsEnable writes to this collider, so the object needs a BoxCollider.
        mCollider = GetComponent<BoxCollider>();
        if (barUnget != null)
        {
            barUnget.SetGOActive(false);
        }
    }

    public bool IsEnable
    {
        set
        {
            mCollider.enabled = value;
        }
    }

    void Start()
    {
        if (OnStoneClick != null)
        {
            // The lambdas read stoneID and position when they fire, so later SetData or
            // SetPosition calls are picked up.
            UIEventListener.Get(gameObject).onClick = (go) =>
            {
                OnStoneClick(stoneID, position);
            };
        }

        if (OnStonePress != null)
        {
            UIEventListener.Get(gameObject).onPress = (go, isPress) =>
            {
                OnStonePress(stoneID, position , go, isPress);
            };
        }
    }

    //显示符卡data，点击展示详细介绍，点击加载，分情况
    public void SetData(object obj)
    {
        // Objects of any other type are ignored.
        if (obj is Stone_UI)
        {
            renewStoneUI((Stone_UI)obj);
        }
        else if (obj is PetStone_UI)
        {
            renewPetStoneUI((PetStone_UI)obj);
        }
        else if (obj is StoneSource)
        {
            StoneSource source = (StoneSource)obj;
            SetIcon(source , source.Rarity);
        }
    }

    public void SetIcon(StoneSource stoneSource, Rarity rarity, bool isLocked = false)
    {
        stoneID = stoneSource.StoneID;
        string icon = stoneSource.Icon;

        // Default stone IDs are drawn as an empty slot in the stone's gear frame, and everything
        // below is skipped.
        bool isDefault = PetUIHelper.IsDefaultStoneID(stoneSource.StoneID);
        if (isDefault)
        {
            SetEmptyIcon(stoneSource.GearType, isLocked);
            return;
		}

        UIHelper.SetIcon(IconSprite, icon, "skill_48");
        NGUITools.SetActive(IconSprite.gameObject, true);

        if (NameLabel != null)
        {
            NameLabel.text = stoneSource.Name;
        }

        if (spStonePet != null)
        {
            // A locked slot hides the special marker, the type sprite and the cooldown, and shows
            // LockObj.
            NGUITools.SetActive(spStonePet.gameObject, stoneSource.Type == StoneType.Special && !isLocked);
            UIHelper.SetIcon(spStonePet, "specialSkill", "specialSkill");
        }

        if (spGear != null)
        {
            // The frame sprite name uses the gear type's numeric value, falling back to
            // skillFrame_1.
            UIHelper.SetIcon(spGear, "skillFrame_" + (int)stoneSource.GearType, "skillFrame_1");
        }

        if (spType != null)
        {
            spType.transform.localScale = !isLocked ? Vector3.one : Vector3.zero;
            spType.spriteName = UIHelper.GetDestinyTypeSpriteName(stoneSource.EffectType);
        }

        if (LockObj != null)
        {
            NGUITools.SetActive(LockObj, isLocked);
        }

        if (TimeObj != null)
        {
            NGUITools.SetActive(TimeObj, !isLocked);
            // A cooldown of 5 shows as 5''.
            txtCooldown.text = string.Format("{0}''" , stoneSource.Cooldown);
        }
    }

    /// <summary>
    /// An empty slot keeps the gear frame and the lock state but hides the special marker, the type
    /// sprite and the cooldown.
    /// </summary>
    public void SetEmptyIcon(StoneGearType gearType, bool isLocked = false)
    {
        UIHelper.SetIcon(IconSprite, "icon_empty", "icon_empty");
        NGUITools.SetActive(IconSprite.gameObject, true);

        if (spStonePet != null)
        {
            spStonePet.SetGOActive(false);
            UIHelper.SetIcon(spStonePet, "specialSkill", "specialSkill");
        }

        if (spGear != null)
        {
            UIHelper.SetIcon(spGear, "skillFrame_" + (int)gearType, "skillFrame_1");
        }

        if (spType != null)
        {
            spType.transform.localScale = Vector3.zero;
        }

        if (LockObj != null)
        {
            LockObj.SetGOActive(isLocked);
        }

        if (TimeObj != null)
        {
            TimeObj.SetGOActive(false);
        }
    }

    public void HideIcon(Rarity rarity)
    {
        // stoneID is reset to 0. spStonePet is used here without a null check, so it must be
        // assigned.
        stoneID = 0;
        NGUITools.SetActive(IconSprite.gameObject, false);
        NGUITools.SetActive(spStonePet.gameObject, false);
    }

    public void SetPosition(int pos)
    {
        position = pos;
    }

    public void ShowShadow(bool _showShadow)
    {
        showShadow = _showShadow;
        if (ShadowSprite != null)
        {
            NGUITools.SetActive(ShadowSprite.gameObject, _showShadow);
        }
        // The icon is also tinted black while shadowed, even when ShadowSprite is absent.
        IconSprite.color = _showShadow ? Color.black : Color.white;
    }

    /// <summary>
    /// Refreshes Position from PetHelper for this pet before IsUsing is read for the used badge.
    /// Does nothing until a Stone_UI has been set.
    /// </summary>
    public void RenewStatus(int petID)
    {
        if (stoneUI == null)
        {
            return;
        }
        stoneUI.Position = PetHelper.GetStonePosition(petID, stoneUI.StoneSource.StoneID);
        if(transUsed != null)
        {
            transUsed.localScale = !stoneUI.IsUsing ? Vector3.zero : Vector3.one;
        }
    }

    private void renewStoneUI(Stone_UI stone_ui)
    {
        stoneUI = stone_ui;
        
        SetIcon(stoneUI.StoneSource, stoneUI.StoneSource.Rarity, false);
        ShowShadow(false);
        
        if (NameLabel != null)
        {
            NameLabel.text = stoneUI.StoneSource.Name;
        }

        if (TimeObj != null)
        {
            txtCooldown.text = string.Format("{0}''", stoneUI.StoneSource.Cooldown);
        }

        // The new badge needs a stone that is actually held and flagged as new.
        bool isNew = stoneUI.Stone != null && stoneUI.Stone.IsNew;

        if (transNews != null)
        {
            transNews.localScale = !isNew ? Vector3.zero : Vector3.one;
        }

        IsUsing = stoneUI.IsUsing;
        // Turning the object off and on again reruns OnDisable and OnEnable on it and on its
        // children.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    private void renewPetStoneUI(PetStone_UI stone_ui)
    {
        // A slot is locked when it names a nonzero RequireQuestID for which HasRewardedQuest is
        // false; 0 means no requirement.
        bool isLocked = stone_ui.PetStoneData.RequireQuestID != 0 && !QuestHelper.HasRewardedQuest(stone_ui.PetStoneData.RequireQuestID);
        if (stone_ui.PetStone != null)
        {
            StoneSource stoneSource = stone_ui.PetStone.Data;
            // A stone with no data falls back to the default stone for the slot's gear type.
            if (stoneSource == null)
            {
                stoneSource = PetUIHelper.GetDefaultStone(stone_ui.PetStoneData.RequireGearType);
            }
            SetIcon(stoneSource, stoneSource.Rarity, isLocked);
            SetPosition(stone_ui.PetStoneData.Position);
            ShowShadow(false);
        }
        else
        {
            ShowShadow(isLocked);
            // An empty locked slot with an UnlockStoneID previews that stone in locked form;
            // otherwise the default stone for the gear type is drawn.
            if (stone_ui.PetStoneData.UnlockStoneID > 0 && isLocked != false)
            {
                StoneSource stoneSource = SourceCache<StoneSource>.GetSource(stone_ui.PetStoneData.UnlockStoneID);
                SetIcon(stoneSource, stoneSource.Rarity, isLocked);
                SetPosition(stone_ui.PetStoneData.Position);
            }
            else
            {
                StoneSource stoneSource = PetUIHelper.GetDefaultStone(stone_ui.PetStoneData.RequireGearType);
                SetIcon(stoneSource, stoneSource.Rarity, isLocked);
                SetPosition(stone_ui.PetStoneData.Position);
            }
        }
    }

    public bool IsUnGet
    {
        // True while the last ShowShadow call turned the shadow on.
        get { return showShadow; }
    }

    public bool IsChoosed
    {
        get { return isChoosed; }
        set
        {
            isChoosed = value;
            if (transSelected != null)
            {
                // transSelected is activated once and is then shown or hidden by its scale.
                if (!transSelected.gameObject.activeSelf)
                {
                    NGUITools.SetActive(transSelected.gameObject, true);
                }
                transSelected.localScale = isChoosed ? Vector3.one : Vector3.zero;
            }
        }
    }

    public bool IsUsing
    {
        set
        {
            if (transUsed != null)
            {
                transUsed.localScale = value ? Vector3.one : Vector3.zero;
            }
        }
    }
}
