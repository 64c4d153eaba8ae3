/*
 * Shows the MoJing bound to a hero's equip position, with its name, icon, border and attribute
 * labels. RenewData first checks the HeroMojing system lock unless bIsOther is set. It then
 * handles, in order, a missing hero or equip, an empty slot and a filled slot, and each case ends
 * with its own UI state. Clicking the manager button or the background opens the MoJingManager
 * window for the stored hero. It passes along the hero list from a HeroDetailContent in the scene
 * when one exists.
 */
using System.Collections.Generic;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class EquipMoJingTabContent : MonoBehaviour
{
    public UILabel              txtName;
    public MojingItem           moJingItem;
    public UISprite             spMoJingBG;
    public List<MoJingAttLabel> listAtt;
    public UIGrid               girdAttOuter;
    public UILabel              txtLocked;
    public GameObject           contentObj;
    public ButtonBase           btnManager;

    private Hero mHero;
    private Equip mEquip;
    private MoJingConfigType mConfigType = MoJingConfigType.Normal;   //元宵节活动精魄类型

    private void Start()
    {
        if (btnManager != null)
        {
            UIEventListener.Get(btnManager.gameObject).onClick = onManagerClick;
        }
        if (spMoJingBG != null)
        {
            UIEventListener.Get(spMoJingBG.gameObject).onClick = onManagerClick;
        }
    }

    public void RenewData(Hero hero, Equip equip, MoJingConfigType configType = MoJingConfigType.Normal, bool bIsOther = false)
    {
        mHero = hero;
        mEquip = equip;
        mConfigType = configType;

        // When bIsOther is true, the system-lock check is skipped. Otherwise a locked system hides
        // the content, shows the unlock text and returns before anything else is refreshed.
        if (!bIsOther)
        {
            bool bLock = SystemLockHelper.IsSystemLock(SystemType.HeroMojing);
            if (bLock)
            {
                UnityHelper.SetGOActive(contentObj, false);
                if (txtLocked)
                {
                    txtLocked.text = SystemLockHelper.GetUnlockText(SystemType.HeroMojing);
                }
                return;
            }
        }
        UnityHelper.SetGOActive(contentObj, true);
        if (txtLocked)
        {
            txtLocked.text = string.Empty;
        }

        if (mHero == null || mEquip == null)
        {
            UnityHelper.SetGOActive(btnManager, false);
            moJingItem.SetData(null);
            return;
        }

        UnityHelper.SetGOActive(btnManager, true);

        // MoJing types are offset by one from equip positions, so position 3 looks up type 2. The
        // empty-slot branch below passes the unshifted position to SetNone.
        MoJing mojing = hero.GetMoJing(configType, (MoJingType)(mEquip.Position.ToInt() - 1));
        if (mojing == null)
        {
            txtName.text = string.Empty + TranslationHelper.Translate("Msg_WZB") + string.Empty;
            if (moJingItem.pbExp != null)
	        {
		        UnityHelper.SetGOActive(moJingItem.pbExp, false);
	        }
            UnityHelper.SetGOActive(moJingItem.mojingIcon, false);
            moJingItem.SetNone((MoJingType)mEquip.Position.ToInt());
            moJingItem.SetBorder(mEquip.Position);

            // Every attribute label is cleared before the grid is repositioned.
            int count = listAtt.Count;
            for (int i = 0; i < count; i++)
            {
                MoJingAttLabel label = listAtt.Get(i);
                label.SetData(null);
            }            
            girdAttOuter.Reposition();
            return;
        }

        txtName.text = mojing.Data.Name;

        UnityHelper.SetGOActive(girdAttOuter, true);
		UnityHelper.SetGOActive(moJingItem.mojingIcon, true);

        moJingItem.SetData(mojing);
        moJingItem.SetBorder(mEquip.Position);
        List<MoJing> listMojing = new List<MoJing>() { mojing };
        List<AttributeValue> listAtts = HeroUIHelper.GetMoJingAttList(listMojing, false);
        List<AttributeValue> listMaxAtts = HeroUIHelper.GetMaxMoJingAttList(mojing);
        // Current attributes are paired with the maximum attributes for this MoJing. The labels
        // are then filled by index from that data.
        List<AttributeLabelData> attDatas = listAtts.GetAttributeLabelListByIndex(null, listMaxAtts);

        int counts = listAtt.Count;
        for (int i = 0; i < counts; i++)
        {
            MoJingAttLabel label = listAtt.Get(i);
            label.SetData(attDatas.Get(i));
        }
        girdAttOuter.Reposition();
    }

    private void onManagerClick(GameObject go)
    {
        HeroDetailContent content = FindObjectOfType<HeroDetailContent>();
        List<Hero_UI> heroList = content != null ? content.GetHeroList : new List<Hero_UI>();
        // Opens the window with index 0 and MoJingConfigType.Normal. The hero list is empty when
        // no HeroDetailContent is found.
        WindowManager.OpenWindow(WindowType.MoJingManager, false, new object[] { mHero, 0, MoJingConfigType.Normal, heroList });
    }   
}
