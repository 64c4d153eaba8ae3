/*
 * One avatar entry in a picker grid. SetData reads a Licence_UI, stores its AvatarID in HeadID and
 * draws the head. It shows the select marker when HeadID equals the gamer's Avatar and the lock
 * marker when the entry is locked, toggling markers by localScale. A click passes this item to
 * OnClickAction, and SetSelect lets the caller move the selection.
 */
using System;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;




public class LicenceHeadItem : MonoBehaviour, IDataFill
{
    public UISprite SpriteHead;
    public Transform transSelect;
    public Transform transUsed;
    public Transform transLocked;

    public int HeadID;
    public bool isSelect = false;
    public Action<LicenceHeadItem> OnClickAction;

    public bool ShowTip
    {
        // Needs a BoxCollider on this object; disabling it also stops the click from reaching the
        // listener.
        set { this.gameObject.GetComponent<BoxCollider>().enabled = value; }
    }

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = delegate(GameObject go) { if (OnClickAction != null) OnClickAction(this); };
    }

    void Awake()
    {
        if (transUsed != null)
        {

            // The used marker is hidden here and SetData does not touch it.
            transUsed.localScale = Vector3.zero;
        }
    }

    public void SetData(object obj)
    {
        Licence_UI head = obj as Licence_UI;
        if (head == null) return;

        // head.Item is read without a null check.
        HeadID = head.Item.AvatarID;

        UIHelper.SetGamerHead(SpriteHead, HeadID);



        // This sets only the marker; the isSelect field changes only through SetSelect.
        bool IsSelect = HeadID == LocalCache.Gamer.Avatar;
        if (transSelect != null)
        {
            transSelect.localScale = IsSelect ? Vector3.one : Vector3.zero;
        }



        if (head.Locked)
        {
            transLocked.localScale = Vector3.one;
        }
        else
        {
            transLocked.localScale = Vector3.zero;
        }
    }

    public void SetSelect(bool select)
    {
        isSelect = select;
        if (transSelect != null)
        {
            transSelect.localScale = isSelect ? Vector3.one : Vector3.zero;
        }

    }
}
