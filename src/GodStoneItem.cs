/*
 * A draggable stone slot in the god stone grid. SetData picks its icon: the equipped stone, a
 * preview of the unlock stone, or the default stone for its gear type. It also sets the red point
 * and add icon. SetDragEnable switches drag mode with a wobble animation. While dragging, the
 * widgets are raised in depth and a placeholder keeps the grid gap. A release over another
 * unlocked slot of the same gear type reports the swap through OnDragChange. Positions are
 * recomputed from the item's local position, with the row taken from y and the column from the
 * gear type.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;

public class GodStoneItem : UIDragDropItem
{
    public GodSkillItem GodSkillItem;
    public GameObject RedPoint;
    public Action<int, int, GameObject, bool> OnStonePress;
    public Action<int, int, bool> OnStoneClick;
    public Action<int, int, int, int> OnDragChange;
    public Action<GodStoneItem, bool> OnDragAction;

    private GameObject DragRoot;
    private Transform _Parent;
    private BoxCollider _mCollider;
    private int PetID;
    private PetStone_UI petData;
    string curState = string.Empty;
    private List<UIWidget> listWidgets;
    private UIWidget mWidget;
    public Animator iconAniamtor;
    private bool _isLocked;
    private bool mHasStone;
    private GodStoneItem sourceItem;
    public UISprite spAddIcon;
    /// <summary>
    /// The gear type as an int, falling back to StoneGearType.None when the slot has no data.
    /// </summary>
    public int Column { get { return (int)(petData == null ? StoneGearType.None : petData.PetStoneData.RequireGearType); } }
    private int _calPos;
    public int Position;

    public int CalPosition
    {
        get
        {
            // Three rows: y below -200 adds 6, y above -100 adds nothing, and anything between
            // adds 3. A Column of 2 at y -150 gives 5.
            Vector3 v=this.transform.localPosition;
            if (v.y < -200f)
            {
                _calPos = Column*1 + 6;
            }
            else if (this.transform.localPosition.y > -100f)
            {
                _calPos = Column*1;
            }
            else
            {
                _calPos = Column*1 + 3;
            }

            return _calPos;
        }
    }


    void OnEnable()
    {
        iconAniamtor.enabled = true;
        iconAniamtor.Play("Idle");
    }

    void OnDisable()
    {
        // Stores the grid-derived position when the item is disabled, overwriting the one from the
        // data.
        Position = CalPosition;
    }

    protected override void Start()
    {
        base.Start();

        if (GodSkillItem != null)
        {
            GodSkillItem.OnStoneClick = onStoneClickHandler;
        }

        _mCollider = this.GetComponent<BoxCollider>();
        mWidget = this.gameObject.GetComponent<UIWidget>();
        listWidgets = this.gameObject.GetComponentsInChildren<UIWidget>().ToList();
        // The original parent, where the drag placeholder is created and whose UIGrid is
        // repositioned.
        _Parent = this.transform.parent;
    }



    public void SetData(PetStone_UI data, bool isLocked, int petID)
    {
        // _isLocked blocks drag mode and dragging, and excludes the slot from swaps.
        _isLocked = isLocked;
        bool hasNewStone = false;
        petData = data;
        PetID = petID;
        bool isDefault = false;
        if (data != null)
        {
            Position = data.PetStoneData.Position;
            if (data.PetStone != null)
            {
                GodSkillItem.SetIcon(data.PetStone.Data, data.PetStone.Data.Rarity, isLocked);
                GodSkillItem.SetPosition(data.PetStoneData.Position);
                GodSkillItem.ShowShadow(false);
            }
            else
            {
                GodSkillItem.ShowShadow(isLocked);
                // The unlock-stone preview needs the flag true; otherwise the default-stone branch
                // runs.
                if (data.PetStoneData.UnlockStoneID > 0 && isLocked!=false)
                {
                    var unlockedStone = SourceCache<StoneSource>.GetSource(data.PetStoneData.UnlockStoneID);
                    GodSkillItem.SetIcon(unlockedStone, unlockedStone.Rarity, isLocked);
                    GodSkillItem.SetPosition(data.PetStoneData.Position);
                }
                else
                {
                    //add
                    StoneSource defaultstone = PetUIHelper.GetDefaultStone(data.PetStoneData.RequireGearType);
                    GodSkillItem.SetIcon(defaultstone, defaultstone.Rarity, isLocked);
                    GodSkillItem.SetPosition(data.PetStoneData.Position);
                    // Checks for an equippable new stone only on empty default slots.
                    hasNewStone = PetHelper.HasNewStoneToEquip(petID, Position);
                    isDefault = true;
                }
            }          
        }
 
        // A slot with the flag true never shows the red point.
        mHasStone = isLocked ? false : hasNewStone;
        RedPoint.transform.localScale = mHasStone ? Vector3.one : Vector3.zero;
        UnityHelper.SetGOActive(spAddIcon, isDefault && !isLocked);
        // The add icon is white when a new stone can be equipped and black otherwise.
        spAddIcon.color = mHasStone ? Color.white : Color.black;
    }

    public void SetDragEnable(bool isEnable)
    {
        if (_isLocked) return;
        _mCollider.enabled = isEnable;
        // Turns off the skill item's own input while dragging is on, and back on when it is off.
        GodSkillItem.IsEnable = !isEnable;
        if (isEnable)
        {
            iconAniamtor.enabled = true;
            // The random number names the wobble state to play, so slots do not animate in step.
            curState = MathHelper.GetRandom(1, 2).ToString();
            iconAniamtor.Play(curState);
        }
        else
        {
            iconAniamtor.enabled = true;
            iconAniamtor.Play("Idle");
        }
        

    }

    public void SetDragReleaseEnable(bool isEnable)
    {
        _mCollider.enabled = isEnable;
    }

    public override void StartDragging()
    {
        // The depth is raised before the lock check, so locked items are raised too. OnDragEnd
        // lowers it by the same 100, so both changes must stay paired.
        for (int i = listWidgets.Count, n = 0; n < i; n++)
        {
            CollectionHelper.Get(listWidgets, n).depth += 100;
        }

        if (_isLocked) return;

        // An empty placeholder at the item's place in the parent, created at most once per drag
        // and destroyed on release.
        if (DragRoot == null)
        {
            DragRoot = new GameObject();
            DragRoot.transform.parent = _Parent;
            DragRoot.transform.localPosition = this.transform.localPosition;
        }

        base.StartDragging();

        if (UICamera.currentTouch.dragged)
        {
            GodStoneItem toBeDragItem = UICamera.currentTouch.dragged.GetComponent<GodStoneItem>();
            if (toBeDragItem != null)
            {
                // The dragged object records this item as its sourceItem, so its release handler
                // knows where the drag started.
                toBeDragItem.sourceItem = this;
            }
            else
            {
                StopDragging(UICamera.hoveredObject);
            }
        }
    }

    protected override void OnDragDropMove(Vector2 delta)
    {
        base.OnDragDropMove(delta);

        if (UICamera.currentTouch.dragged.GetComponent<GodStoneItem>() != null && DragRoot != null)
        {
            // The placeholder follows the dragged stone and the grid repositions around it.
            DragRoot.transform.position = UICamera.currentTouch.dragged.GetComponent<GodStoneItem>().transform.position;

            UIGrid grid = _Parent.GetComponent<UIGrid>();
            if (grid != null)
            {
                grid.Reposition();
            }
        }
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);
        if (DragRoot != null)
        {
            // Destroyed immediately, so the grid no longer counts the placeholder when it next
            // repositions.
            UnityEngine.Object.DestroyImmediate(DragRoot);
        }
        // A release over nothing only puts the stone back in its grid.
        if (surface == null) return;
        GodStoneItem dropItem = surface.GetComponent<GodStoneItem>();
        if (dropItem != null && sourceItem != null && sourceItem._isLocked == false && dropItem._isLocked == false)
        {
            //只能在同类型同位置的宝石文件内转换​
            if (dropItem.petData.PetStoneData.RequireGearType != sourceItem.petData.PetStoneData.RequireGearType)
                return;
            if (OnDragChange != null)
            {
                // Arguments are the pet ID, the target slot's position, the source slot's
                // position, then 0.
                OnDragChange(PetID, dropItem.Position, sourceItem.Position,0);
            }
        }
        // The swap sound plays on any release over a surface, even when no swap is reported.
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.GodChangeStone);

    }

    protected override void OnDragEnd()
    {
        base.OnDragEnd();
        for (int i = listWidgets.Count, n = 0; n < i; n++)
        {
            CollectionHelper.Get(listWidgets, n).depth -= 100;
        }
    }

    protected override void OnPress(bool isPress)
    {
        base.OnPress(isPress);
        // The item fades to 40% opacity while pressed.
        mWidget.alpha = isPress ? 0.4f : 1f;

        if (OnDragAction != null)
        {
            OnDragAction(this, isPress);
        }
    }

    public int StoneID
    {
        get
        {
            // Returns 0 when the slot holds no stone.
            return petData.PetStone == null ? 0 : petData.PetStone.StoneID;
        }
    }

    public void RecheckPosition()
    {
        if (petData != null)
        {
            // Writes the grid-derived position into both the item and its equipped stone, so the
            // two agree after a rearrangement.
            Position = CalPosition;

            if (petData.PetStone != null)
            {
                petData.PetStone.Position = CalPosition;
            }
        }
    }

    void onStoneClickHandler(int stoneID, int position)
    {
        if (OnStoneClick != null)
        {
            OnStoneClick(stoneID, position, mHasStone);
        }
    }
}
