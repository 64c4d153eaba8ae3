/*
 * Shows a fashion picture with a matching go-to button and sends the button to a shop screen
 * chosen by the stored shop id. RenewData has to run before a click: it activates the tab, stores
 * both ids, and builds the texture and sprite names by appending the fashion id. onGoToClick
 * switches on shopID.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class ActivityFashionTab : MonoBehaviour
{
    public UITexture txttureSkin;
    public ButtonBase btnGoTo;

    int extraID;
    int shopID;
    void Start()
    {
        UIEventListener.Get(btnGoTo.gameObject).onClick = onGoToClick;
    }

    public void RenewData(int argFashionID, int argShopID)
    {
        // Activates the tab itself, so a caller can fill and show it in one call.
        UnityHelper.SetGOActive(this, true);

        extraID = argFashionID;
        shopID = argShopID;

        // The path ends in the id, so id 12 loads "UI/Texture/ActivityImage/ActivityFashion_12";
        // the button sprite uses the same suffix.
        Texture2D texture = TextureLoadManager.GetTexture("UI/Texture/ActivityImage/ActivityFashion_" + argFashionID);
        txttureSkin.mainTexture = texture;

        //设定按钮表现
        btnGoTo.SetSprite("FashionButton_" + argFashionID);
    }

    void onGoToClick(GameObject go)
    {
        // Two fixed shop ids open ActivityHall on the OnceRMBGift tab, differing only in the last
        // argument (2 or 1); any other id goes to ThemeActivity.
        switch (shopID)
        {
            case 999:
                WindowManager.OpenWindow(WindowType.ActivityHall, false, (int)ActivityTabType.OnceRMBGift, 2);
                break;
            case 998:
                WindowManager.OpenWindow(WindowType.ActivityHall, false, (int)ActivityTabType.OnceRMBGift, 1);
                break;
            default:
                // ThemeActivity opens only while the gamer has at least one current special
                // activity collection; otherwise a translated message is shown instead.
                if (LocalCache.Gamer.CurrentSpecialActivityCollectionIDList.Count > 0)
                {
                    WindowManager.OpenWindow(WindowType.ThemeActivity, false, 1000 , shopID);
                }
                else
                {
                    UIManager.ShowTransMessage(this, "Msg_JNHHDWKQ");
                }
                break;
        }
    }
}
