/*
 * Displays one piece slot: its icon, a progress bar toward maximum attributes, a max badge, a rank
 * label and an optional detail button. The slot can also stand empty. SetData decides what is
 * visible from the piece's attribute ratio and whether it is a material. SetBorder then rotates
 * the slot by type or equip position while counter-rotating children so they stay upright; it
 * reads the piece stored by SetData, so SetData must come first. Press, click and detail events
 * are forwarded through the public actions.
 */
using UnityEngine;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;

public class MojingItem : MonoBehaviour
{
    public Transform transMax;
    public MoJingIcon mojingIcon;
    public ProgressBar pbExp;
    public UILabel txtOrder;
    public Transform transDetail;
    public ButtonBase btnDetail;
    public List<UISprite> listBreakSP;
    public UIGrid gridBreak;
    public UISprite spNone;
    /// <summary>
    /// Fetched lazily from transMax the first time a piece reaches the maximum.
    /// </summary>
    UISprite spMax;
    /// <summary>
    /// The slot's own sprite, fetched lazily in renewBoarder. It is shown only when the slot is
    /// empty.
    /// </summary>
    UISprite spEmpty;

    public MoJingType Type;
    public MoJing mMojing;

    /// <summary>
    /// Chooses the equipped versions of the max badge and icon, and decides whether the frame or
    /// the icon is counter-rotated.
    /// </summary>
    public bool IsEquiped;
    public System.Action<MojingItem, bool> OnPressAction;
    public System.Action<MojingItem> OnClickAction;
    public System.Action<MojingItem> OnDetailAction;

    void Start()
    {
        // The tooltip event is used as the press signal, so OnPressAction receives its bool.
        UIEventListener.Get(mojingIcon.gameObject).onTooltip = new UIEventListener.BoolDelegate(onMoJingPress);
        UIEventListener.Get(mojingIcon.gameObject).onClick = new UIEventListener.VoidDelegate(onMoJingClick);
        if (btnDetail != null)
        {
            UIEventListener.Get(btnDetail.gameObject).onClick = new UIEventListener.VoidDelegate(onDetailClick);
            btnDetail.Text = TranslationHelper.Translate("Msg_XQn");
        }
    }

    void OnDisable()
    {
        // The rank text is cleared on disable so a reused slot does not show an old rank.
        if (txtOrder != null)
        {
            txtOrder.text = string.Empty;
        }
    }

    public void SetData(MoJing mojing, bool showEmpty = false)
    {
        mMojing = mojing;
        // The detail part is reset to hidden on every call; callers show it again afterwards if
        // they need it.
        this.ShowDetail = false;
        if (mojing == null)
        {
            // A null piece hides the whole slot unless showEmpty is set. With showEmpty, the slot
            // stays active with the icon scaled to zero and spNone shown.
            if (!showEmpty)
            {
                UnityHelper.SetGOActive(this, false);
                return;
            }

            UnityHelper.SetGOActive(this, true);

            if (transMax != null)
            {
                UnityHelper.SetGOActive(transMax.gameObject, false);
            }
            mojingIcon.transform.localScale = Vector3.zero;
            this.ShowDetail = false;
            if (pbExp != null)
            {
                UnityHelper.SetGOActive(pbExp, false);
            }
            if (spNone != null)
            {
                UnityHelper.SetGOActive(spNone, true);
            }
            if (txtOrder != null)
            {
                txtOrder.text = string.Empty;
            }
        }
        else
        {
            // Type is only filled in while still Unknown, so a slot fixed to a type keeps it
            // across pieces.
            if (Type == MoJingType.Unknown)
            {
                Type = mojing.Data.Type;
            }

            if (spNone != null)
            {
                UnityHelper.SetGOActive(spNone, false);
            }
            UnityHelper.SetGOActive(this, true);
            mojingIcon.transform.localScale = Vector3.one;
            mojingIcon.RenewIcon(mojing.Data, mojing.IsMaterial, mojing.NeedEnergy, IsEquiped);


            // This is the attribute ratio toward the maximum, where 1 or more counts as maxed. A
            // ratio of 0.6 shows the bar at 0.6 with no badge, and a ratio of 1 hides the bar and
            // scales the badge to full size.
            double exp = HeroUIHelper.GetMoJingAttRatio(mojing);
           
            if (pbExp != null)
            {
                pbExp.SetValue((float)exp);
                // The bar is hidden for materials as well as for maxed pieces.
                UnityHelper.SetGOActive(pbExp, exp < 1 && !mojing.IsMaterial);
                if (exp < 1)
                {
                    pbExp.SetForeSprite("mj_pb", "mj_pb");
                }
            }
            if (transMax != null)
            {
                // transMax stays active but is scaled to zero below the maximum, so it can be
                // scaled up without reactivating it.
                UnityHelper.SetGOActive(transMax.gameObject, true);
                transMax.localScale = exp >= 1 ? Vector3.one : Vector3.zero;
                if (exp >= 1)
                {
                    if (spMax == null)
                    {
                        spMax = transMax.GetComponent<UISprite>();
                    }
                    if (spMax != null)
                    {
                        // The badge sprite name is built from the rarity key, for example key k on
                        // an equipped slot gives mj_k_max_equip. mj_1_max is passed as well.
                        string atlasName = "mj_" + UIHelper.GetRarityKey1(mojing.Data.Rarity) + "_max";
                        atlasName += IsEquiped ? "_equip" : "";
                        // Equipped slots draw the badge just beneath the icon; others draw it just
                        // above.
                        spMax.depth = IsEquiped ? (mojingIcon.spIcon.depth - 1) : (mojingIcon.spIcon.depth + 1);
                        UIHelper.SetIcon(spMax, atlasName, "mj_1_max");
                    }
                }
            }
            if (txtOrder != null)
            {
                txtOrder.text = mojing.Data.Rank + TranslationHelper.Translate("Msg_Jnn") + TranslationHelper.Translate("MoJing");
            }

            // Materials override the choices above: the bar, rank text, break grid and max badge
            // are all hidden.
            if (mojing.IsMaterial)
            {
                if (pbExp != null)
                {
                    UnityHelper.SetGOActive(pbExp, false);
                }
                if (txtOrder != null)
                {
                    txtOrder.text = string.Empty;
                }
                if (gridBreak != null)
                {
                    UnityHelper.SetGOActive(gridBreak, false);
                }
                if (transMax != null)
                {
                    UnityHelper.SetGOActive(transMax.gameObject, false);
                }
            }

            // The break grid is hidden for every piece.
            if (gridBreak != null)
            {
                UnityHelper.SetGOActive(gridBreak, false);
            }
        }
    }

    void onMoJingPress(GameObject go, bool isPress)
    {
        if (OnPressAction != null)
        {
            OnPressAction(this, isPress);
        }
    }

    void onMoJingClick(GameObject go)
    {
        if (OnClickAction != null)
        {
            OnClickAction(this);
        }
    }

    void onDetailClick(GameObject go)
    {
        if (OnDetailAction != null)
        {
            OnDetailAction(this);
        }
    }

    /// <summary>
    /// The argument is reduced by 2, and the slot is rotated by -90 degrees per remaining step
    /// while children get +90 so they stay upright. SetBorder by type therefore uses ToInt() - 3: 3
    /// gives no rotation, 4 gives -90 on the slot and +90 on the children.
    /// </summary>
    void renewBoarder(int ratio)
    {
        ratio = ratio - 2;
        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90 * ratio));
        if (mMojing != null)
        {
            if (mojingIcon.spIcon != null)
            {
                // Equipped slots counter-rotate the frame; others counter-rotate the icon sprite.
                if (IsEquiped)
                {
                    mojingIcon.spFrame.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90 * ratio));
                }
                else
                {
                    mojingIcon.spIcon.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90 * ratio));
                }
            }
            if (pbExp != null)
            {
                pbExp.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90 * ratio));
                // The bar is mirrored on x after rotation.
                pbExp.transform.localScale = new Vector3(-1, 1, 1);
            }
            if (transMax != null)
            {
                if (IsEquiped)
                {
                    transMax.localRotation = Quaternion.Euler(new Vector3(0, 0, 90 * ratio));
                }
            }
            if (spNone != null)
            {
                spNone.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90 * ratio));
            }
            if (spEmpty == null)
            {
                spEmpty = gameObject.GetComponent<UISprite>();
            }
            // The slot's own sprite is turned off when a piece is shown and back on when the slot
            // is empty.
            if (spEmpty != null)
            {
                spEmpty.enabled = false;
            }
        }
        else
        {
            if (spEmpty == null)
            {
                spEmpty = gameObject.GetComponent<UISprite>();
            }
            if (spEmpty != null)
            {
                spEmpty.enabled = true;
            }

            if (spNone != null)
            {
                spNone.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90 * ratio));
            }
        }
    }

    public void SetBorder(EquipPosition pos)
    {
        // Combined with the reduction inside renewBoarder, an equip position rotates by ToInt() -
        // 4 steps of 90 degrees.
        renewBoarder(pos.ToInt() - 2);
    }

    public void SetBorder(MoJingType Type)
    {
        renewBoarder(Type.ToInt() - 1);
    }

    public void SetNone(MoJingType type)
    {
        if (spNone != null)
        {
            // Picks the empty-slot sprite by type number, with mj_none_2 also passed.
            spNone.SetIcon("mj_none_" + type.ToInt(), "mj_none_2");
        }
    }

    public bool ShowDetail
    {
        set
        {
            if (transDetail != null)
            {
                transDetail.localScale = value ? Vector3.one : Vector3.zero;
            }
            if (btnDetail != null)
            {
                UnityHelper.SetGOActive(btnDetail, value);
            }
        }
    }

    /// <summary>
    /// The getter recomputes the state from the piece's ratio. The setter only scales the badge and
    /// does not change what the getter returns.
    /// </summary>
    public bool IsMax
    {
        get
        {
            return mMojing != null ? (HeroUIHelper.GetMoJingAttRatio(mMojing) >= 1) : false;
        }
        set
        {
            if (transMax != null)
            {
                transMax.localScale = value ? Vector3.one : Vector3.zero;
            }
        }

    }

    public int SuitID
    {
        get
        {
            // A slot with no piece reports suit 0.
            return mMojing != null ? HeroUIHelper.GetSuitID(mMojing) : 0;
        }
    }

    MoJingIcon _getIcon()
    {
        return UnityHelper.CreateContent<MoJingIcon>(this, "UI/Components/Hero/MoJing/mojingIcon", transform);
    }

    void setBreak(UISprite sp, bool isBreak)
    {
        // Broken sprites are drawn at half opacity.
        sp.alpha = isBreak ? 0.5f : 1f;
    }

    /// <summary>
    /// Graying tints the badge, the empty sprite and the slot's own sprite black. The icon and the
    /// progress bar use the SetGray extension instead. Passing false restores a white tint.
    /// </summary>
    public void SetGray(bool isGray)
    {
        if (spMax != null)
        {
            spMax.color = isGray ? Color.black : Color.white;
        }
        if (mojingIcon != null)
        {
            mojingIcon.gameObject.SetGray(isGray, true);
        }
        if (spNone != null)
        {
            spNone.color = isGray ? Color.black : Color.white;
        }
        if (spMax != null)
        {
            spMax.color = isGray ? Color.black : Color.white;
        }
        if (pbExp != null)
        {
            pbExp.gameObject.SetGray(isGray, true);
        }
        if (gameObject.GetComponent<UISprite>() != null)
        {
            gameObject.GetComponent<UISprite>().color = isGray ? Color.black : Color.white;
        }
    }
}
