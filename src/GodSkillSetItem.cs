/*
 * One row in a pet's stone-configuration list. SetData takes a PetStoneConfig_UI and shows either
 * a locked state with its unlock cost, or the editable set name with a checkmark on the current
 * set. Clicking choose sends an apply request for this pet and index. Clicking the lock checks
 * that the preceding set is active and, for RMB costs, that the gamer can pay; it then opens the
 * shop, asks to confirm the buy request, or names the index to unlock first. Submitting a changed
 * name sends a rename request.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class GodSkillSetItem : MonoBehaviour, IDataFill
{
    public UISprite spItemBG;
    public ButtonBase btnChoose;
    public UISprite spChecked;
    public UISprite spLocked;
    public UISprite spCost;
    public UILabel txtCost;
    public UIInput txtSetName;

    PetStoneConfig_UI myConfig;
    string curName;

    void Start()
    {
        UIEventListener.Get(btnChoose.gameObject).onClick = OnApplyClick;
        UIEventListener.Get(spLocked.gameObject).onClick = OnActiveClick;
        txtSetName.onValidate = UIHelper.OnValidateInput;
        EventDelegate.Add(txtSetName.onSubmit, OnNameChange);
    }

    //IDataFill
    public void SetData(object obj)
    {
        // An object of another type throws here, while null casts fine and returns without
        // touching the row.
        PetStoneConfig_UI uiConfig = (PetStoneConfig_UI)obj;
        if (uiConfig == null) return;

        myConfig = uiConfig;
        renewData(uiConfig);
    }

    void renewData(PetStoneConfig_UI uiConfig)
    {
        if (uiConfig.Status == PetStoneConfigStatus.Locked)
        {
            UnityHelper.SetGOActive(spLocked, true);
            GameValue buyValue = PetUIHelper.GetBuyStoneConfigCost(uiConfig.Index);
            // When no cost is found, the cost sprite and text keep their previous values.
            if (buyValue != null)
            {
                spCost.spriteName = UIHelper.GetCostTypeSpriteName(buyValue.Type);
                txtCost.text = MathHelper.ToDigital(buyValue.Value);
            }
            // The name input is hidden by scaling it to zero, so it stays active and keeps its
            // value.
            txtSetName.transform.localScale = Vector3.zero;
        }
        else
        {
            UnityHelper.SetGOActive(spLocked, false);
            // curName is the name last shown and is what OnNameChange compares against on submit.
            curName = uiConfig.ConfigName;
            txtSetName.value = curName;
            txtSetName.transform.localScale = Vector3.one;
            spChecked.transform.localScale = uiConfig.IsCurrentSet ? Vector3.one : Vector3.zero;
        }
    }

    void OnApplyClick(GameObject go)
    {
        if (myConfig != null)
        {
            ClientHelper.SendRequest(this, GameRequestType.PetApplyStoneConfig, myConfig.PetID, myConfig.Index);
        }
    }

    void OnActiveClick(GameObject go)
    {
        if (myConfig != null)
        {
            bool isActive = PetUIHelper.IsPreveStoneConfigActive(myConfig.PetID, myConfig.Index);
            if (isActive)
            {
                GameValue buyValue = PetUIHelper.GetBuyStoneConfigCost(myConfig.Index);
                // Only RMB costs are checked here. Other currencies go straight to the confirm
                // dialog, which receives the type and amount.
                if (buyValue.Type == GameValueType.RMB && !GamerValidateHelper.ValidateCost(LocalCache.Gamer, buyValue.Type, buyValue.Value))
                {
                    UIManager.OpenRMBShop();
                    return;
                }
                Confirm.Show(TranslationHelper.Translate("Msg_GodUnlockSetTitle"), TranslationHelper.Translate("Msg_GodUnlockSetTips"), buyValue.Type, buyValue.Value, () =>
                {
                    // The buy request sends only the pet ID, not this row's index.
                    ClientHelper.SendRequest(this, GameRequestType.PetBuyStoneConfig, myConfig.PetID);
                });
            }
            else
            {
                // The message inserts this row's index into the translated text.
                UIManager.ShowMessage(this, string.Format(string.Empty + TranslationHelper.Translate("Msg_QXGMD") + "{0}" + TranslationHelper.Translate("Msg_TPZFA") + string.Empty, myConfig.Index));
            }
        }
    }

    void OnNameChange()
    {
        // Submitting an unchanged name sends nothing.
        if (curName == txtSetName.value) return;
        if (myConfig == null) return;
        ClientHelper.SendRequest(this, GameRequestType.PetSetStoneConfigName, myConfig.PetID, myConfig.Index, txtSetName.value);
    }
}
