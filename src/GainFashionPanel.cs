/*
 * Shows a newly obtained fashion's wiki image with share, go-to-hero and dismiss controls. SetData
 * stores the hero and fashion ids that the share click later sends, loads the image and sets
 * whether the share button is visible; Start wires the three click handlers. Clicking the mask or
 * the go-to button destroys the panel, and the go-to button first closes any open tower room and
 * opens the hero window.
 */
using System.Linq;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class GainFashionPanel : EffectAnimator
{

    public UITexture fashionTexture;
    public GameObject shareBtn;
    public GameObject gotoBtn;
    private int fashionId;
    private int heroId;
    public GameObject eventMask;

    public void SetData(int heroId,int fashionId)
    {
        this.fashionId = fashionId;
        this.heroId = heroId;
        FashionSource source = SourceCache<FashionSource>.GetSource(fashionId);
        fashionTexture.mainTexture = TextureLoadManager.GetTexture("WikiImg/Fashion/"+source.Img+"_Wiki",false);

        // The share button shows only when the global share flag equals 1 and a GainFashion share
        // entry matches this exact fashion id; if either check fails, the button is hidden and the
        // method returns early.
        if (GlobalVar.IsShareOpen != 1)
        {
            this.shareBtn.SetActive(false);
            return;  
        }

        var share = SourceCache<ShareSource>.GetSourceList().FirstOrDefault(s=>s.ShareType == Destiny.Game.ShareType.GainFashion&&s.FashionID == fashionId);
        if (share == null )
        {
            shareBtn.SetActive(false);
            return;
        }

        shareBtn.SetActive(true);
    }

	// Use this for initialization
	void Start () {
        UIEventListener.Get(shareBtn).onClick = onShareBtnClick;
        UIEventListener.Get(gotoBtn).onClick = onGotoBtnClick;
        UIEventListener.Get(eventMask).onClick = onMaskClick;
	}

    private void onMaskClick(GameObject go)
    {
        Object.Destroy(this.gameObject);
    }

    private void onGotoBtnClick(GameObject go)
    {
        if (TowerManager.HasRoomOpen)
        {
            TowerManager.CloseBuild();
        }
        WindowManager.OpenWindow(WindowType.Hero);
        UnityHelper.SetGOActive(this,false);
        Object.Destroy(this.gameObject);
    }

   

    private void onShareBtnClick(GameObject go)
    {
        ShareManager.Instance.Share(ShareType.Fashion, heroId, fashionId);

    }

	// Update is called once per frame
	void Update () {
	
	}
}
