/*
 * Displays one head-frame entry. SetData reads a Licence_UI, stores its item and AvatarID as
 * Frame, and draws the "txk_" sprite. It marks the entry used and selected when Frame equals the
 * gamer's current AvatarAura, and scales the lock sprite to show or hide it. IsSelected and IsUsed
 * are set-only and only change sprite alpha.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;




public class LicenceHeadFrameItem : MonoBehaviour, IDataFill 
{
    public UISprite spFrame;
    public UISprite spSelected;
    public UISprite spUsed;
    public UISprite spLocked;

    public int Frame;

    public ItemSource DataItem = null;

    void Awake()
    {
        IsUsed = false;
        IsSelected = false;

    }

    public void SetData(object obj)
    {
        Licence_UI data = obj as Licence_UI;
        // Null data or a null item leaves the previous state in place.
        if (data == null || data.Item == null) return;
        
        DataItem = data.Item;
        Frame = data.Item.AvatarID;
        // For example, Frame 3 gives "txk_3", with "txk_1" as the alternate name.
        UIHelper.SetIcon(spFrame, "txk_" + Frame, "txk_1", 0, 0);

        IsUsed = (Frame == LocalCache.Gamer.AvatarAura);
        IsSelected = Frame == LocalCache.Gamer.AvatarAura;

        if (!data.Locked)
        {
            spLocked.transform.localScale = Vector3.zero;
        }
        else
        {
            spLocked.transform.localScale = Vector3.one;
        }
    }

    public bool IsSelected
    {
        set { spSelected.alpha = value ? 1 : 0; }
    }

    public bool IsUsed
    {
        set
        {
            spUsed.alpha = value ? 1 : 0;
        }
    }

}
