/*
 * Offers two feed buttons, one using 1 and one using 10 of the feed item on the deity PetID.
 * RenewData sets the item and icons, and RenewItemNumber reads the bag count into ItemInBag and
 * styles both buttons from it. feed checks that cached count before acting.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class GodFeedContent : MonoBehaviour
{
    public GameObject BlackMask;
    public ItemIcon Item1;//使用1个精血
    public ItemIcon Item2;//使用10个精血


    /// <summary>
    /// The bag count from the last RenewItemNumber call; feed compares against this value, not a
    /// fresh count.
    /// </summary>
    int ItemInBag;
    public int PetID;
    public int FeedItemID;


    GodWindowController _godWindowController;
    public void SetController(GodWindowController controller)
    {
        _godWindowController = controller;
    }
    void Awake()
    {
        UIEventListener.Get(Item1.gameObject).onClick = OnClickItem1;
        UIEventListener.Get(Item2.gameObject).onClick = OnClickItem2;
        UIEventListener.Get(BlackMask).onClick = OnBlackClick;
    }

    void Start()
    {
        Item1.NeedNum = true;
        Item2.NeedNum = true;
    }

    public void RenewItemNumber()
    {
        int num = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, FeedItemID);
        ItemInBag = num;
        Item1.SetItemNumber(num.ToString());
        Item2.SetItemNumber(num.ToString());

        int numUse1 = 1;
        int numUse2 = 10;

        // With 7 in the bag, the 1-use button keeps its press scaling and shows green, while the
        // 10-use button loses its scaling and shows red.
        bool enoghUse1 = num >= numUse1;
        bool enoghUse2 = num >= numUse2;

        var button1 = Item1.GetComponent<ButtonBase>();
        var button2 = Item2.GetComponent<ButtonBase>();
        button1.enableScale = enoghUse1;
        button2.enableScale = enoghUse2;

        Item1.TxtNumber.color = enoghUse1 ? new Color(99 / 255f, 226 / 255f, 65 / 255f) : Color.red;
        Item2.TxtNumber.color = enoghUse2 ? new Color(99 / 255f, 226 / 255f, 65 / 255f) : Color.red;
    }

    public void RenewData(int petID = -1)
    {
        FeedItemID = PetUIHelper.GetFeedPetItemID();
        // Without a positive feed item ID nothing is set up, and PetID is left unchanged.
        if (FeedItemID <= 0)
            return;

        // The default of -1, or any non-positive ID, keeps the previous PetID.
        if (petID > 0)
        {
            PetID = petID;
        }

        int numUse1 = 1;
        int numUse2 = 10;

        Item1.SetData(new Item(FeedItemID, numUse1));
        Item2.SetData(new Item(FeedItemID, numUse2));

        Item1.NeedNum = true;
        Item2.NeedNum = true;

        RenewItemNumber();
    }

    void OnClickItem1(GameObject go)
    {
        feed(1);
    }

    void OnClickItem2(GameObject go)
    {
        feed(10);
    }

    void feed(int times)
    {
        // Returns early when the bag holds fewer items than requested or no deity is set; for
        // example, feed(10) with 7 in the bag returns here.
        if (times > ItemInBag || PetID <= 0)
            return;

        Pet pet = PetHelper.GetPet(LocalCache.Gamer, PetID);

        // A deity at GlobalVar.MaxPetLevel gets the Msg_LevelMax notice.
        if (pet.Level >= GlobalVar.MaxPetLevel)
        {
            UIManager.ShowTransMessage(this, "Msg_LevelMax");
            return;
        }
    }

    public void CloseFeedContent()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void OnBlackClick(GameObject go)
    {
        // Clicking the mask plays the Out animation on this object's Animator instead of
        // deactivating the object directly.
        Animator anim = gameObject.GetComponent<Animator>();
        anim.Play("Out");
    }
}
