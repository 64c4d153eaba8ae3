/*
 * Displays one enchantment slot. SetData fills the label from an Ability, or from a translated
 * placeholder when the ability is null, and sets the locked and toggle markers to match. Clicks
 * reach OnChooseAction only while an ability is set. The write-only IsLocked, IsChoosed and IsUsed
 * properties show or hide their marker transforms by scaling them between zero and one.
 */
using Destiny.Game;
using UnityEngine;

public class EquipEnchantItem : MonoBehaviour
{
    public int                      Index;
    public GameObject               Fx;

    public UILabel                  txtDesc;
    public Transform                transLocked;
    public Transform                transSelect;
    public Transform                transUsed;
    public Transform                transToggle;


    public System.Action<EquipEnchantItem> OnChooseAction;

    /// <summary>
    /// Set by SetData; null marks an empty slot and blocks click handling.
    /// </summary>
    private Ability         mAbility;

    public Ability MAbility
    {
        get { return mAbility; }
    }

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = onItemClick;
    }

    public void SetData(Ability ability, int maxLevel)
    {
        mAbility = ability;

        if (mAbility == null)
        {
            txtDesc.text = "[583916]" + TranslationHelper.Translate("Msg_ZWFMXG") + "[-]";
            IsLocked     = true;
            transToggle.localScale = Vector3.zero;
        } 
        else
        {
            // The description is colored by comparing the ability's current level with maxLevel,
            // using the two color tags passed in.
            txtDesc.text = UIHelper.GetAbilityColorDescription(mAbility.Data.Description, mAbility.Level, maxLevel, "[583916]", "[559100]");
            transToggle.localScale = Vector3.one;
            IsLocked = false;
        }
    }

    private void onItemClick(GameObject go)
    {
        // Empty slots never fire OnChooseAction.
        if (mAbility == null) return;

        if (OnChooseAction != null)
        {
            OnChooseAction(this);
        }
    }

    public bool IsLocked
    {
        set
        {
            // Without a transLocked reference this setter does nothing, not even the GameObject's
            // active state. Otherwise, locking deactivates the whole item.
            if (transLocked != null)
            {
                gameObject.SetActive(!value);
                transLocked.localScale = !value ? Vector3.zero : Vector3.one;
            }
        }
    }

    public bool IsChoosed
    {
        set
        {
            if (Fx != null)
            {
                Fx.SetActive(value);
            }

            transSelect.localScale = !value ? Vector3.zero : Vector3.one;
        }
    }

    public bool IsUsed
    {
        set
        {
            transUsed.localScale = !value ? Vector3.zero : Vector3.one;
        }
    }
}
