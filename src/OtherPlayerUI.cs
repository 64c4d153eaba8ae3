/*
 * Shows a fading panel about another player, with buttons to open their details or to send a
 * friend request. state drives Update: 0 is hidden, 1 is fading in, 2 is holding for five seconds
 * and 3 is fading out. After fading out, Hide resets state to 0 and deactivates the object.
 * SetData fills the panel and starts or extends the display; FadeOut jumps straight to fading out.
 */
using UnityEngine;

public class OtherPlayerUI : MonoBehaviour
{
    public GamerAvatarIcon GamerAvatar;

    public UILabel LabelName;

    UISprite spriteBG;

    public GameObject GoDetail;

    public GameObject GoAddFriend;

    public UILabel LblDetail;

    public UILabel LblAddFriend;


    GamerTownDisplay gamerTown;

    /// <summary>
    /// Alpha changes by alphaStep per second, so a full fade in or out takes about 0.5 seconds.
    /// </summary>
    float alphaStep = 2.0f;

    int state;

    float curTime;

    private void Awake()
    {
        spriteBG = GetComponent<UISprite>();

        UIEventListener.Get(GoDetail).onClick = OnShowDetail;

        UIEventListener.Get(GoAddFriend).onClick = OnAddFriend;

        state = 0;

        gameObject.SetActive(false);

        spriteBG.alpha = 0;

		LblDetail.text=TextLocation.GetText("T0034");
		
		LblAddFriend.text=TextLocation.GetText("T0035");

    }

    public void SetData(GamerTownDisplay gamer)
    {
        // The avatar and name are rebuilt only for a different player, but the friend button text
        // is refreshed on every call.
        if (gamerTown != gamer)
        {
            gamerTown = gamer;
            GamerAvatar.SetNormal(gamer.Avatar, 0, gamer.AvatarAura);
            LabelName.text = gamer.GamerName;
        }

		if (SocialHelper.IsFriend (LocalCache.Gamer, gamerTown.GamerID.ToString ())) {

			LblAddFriend.text=TextLocation.GetText("T0037");

		}
		else if(SocialHelper.HasSendApply(gamerTown.GamerID.ToString())){

			LblAddFriend.text=TextLocation.GetText("T0036");

		}


		else{

			LblAddFriend.text=TextLocation.GetText("T0035");

		}


            // A call while fading in or holding keeps the current state; resetting curTime makes a
            // held panel stay another five seconds.
            if (state == 0 || state == 3)
            {
                state = 1;
            }

            curTime = 0;

            if (!gameObject.activeSelf)
                gameObject.SetActive(true);
    }

    public void FadeOut()
    {
        state = 3;
    }

    void Update()
    {
        switch (state)
        {
            case 1:
                spriteBG.alpha += alphaStep * Time.deltaTime;
                if (spriteBG.alpha >= 1)
                {
                    spriteBG.alpha = 1;
                    state = 2;
                    curTime = 0;
                }
                break;
            case 2:
                curTime += Time.deltaTime;
                if (curTime >= 5)
                {
                    state = 3;
                }
                break;
            case 3:
                spriteBG.alpha -= alphaStep * Time.deltaTime;
                if (spriteBG.alpha <= 0)
                {
                    Hide();
                }
                break;
        }
    }

    void Hide()
    {
        spriteBG.alpha = 0;
        state = 0;
        curTime = 0;
        gameObject.SetActive(false);
    }

    void OnShowDetail(GameObject go)
    {
        // Both buttons hide the panel first. If an application was already sent, an add-friend
        // click shows a message instead of sending another request.
        Hide();
        UIManager.OpenOtherGamerDetail(gamerTown.GamerID);
    }

    void OnAddFriend(GameObject go)
    {
        Hide();
		if (SocialHelper.HasSendApply (gamerTown.GamerID.ToString ())) {

			UIManager.ShowTransMessage(this, "Msg_HasSendApply", false);

			return;
		}

        ClientHelper.SendRequest(this, GameRequestType.SocialFriendAdd, new object[] { gamerTown.GamerID.ToString() });
    }
}
