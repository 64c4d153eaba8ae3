/*
 * Card showing a fashion's wiki image with share and go-to buttons; Renew stores the fashion id
 * that sharing sends and loads the image, and Start wires both clicks.
 */
using Destiny.Game;
using Destiny.Framework;

public class ShareGainFashionPanel : UnityEngine.MonoBehaviour
{
    public UITexture fashionTexture;
    public UnityEngine.GameObject shareBtn;
    public UnityEngine.GameObject gotoBtn;
    private int fashionId;

    public void Renew(int fashionId)
    {
        this.fashionId = fashionId;
        FashionSource source = SourceCache<FashionSource>.GetSource(fashionId);
        fashionTexture.mainTexture = TextureLoadManager.GetTexture("WikiImg/Fashion/" + source.Img + "_Wiki");
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(shareBtn).onClick = onShareBtnClick;
        UIEventListener.Get(gotoBtn).onClick = onGotoBtnClick;
    }

    private void onGotoBtnClick(UnityEngine.GameObject go)
    {
        // Both handlers deactivate and destroy the panel before acting; Unity defers Destroy to
        // the end of the frame, so the rest of the handler still runs.
        gameObject.SetActive(false);
        Destroy(this.gameObject);
        WindowManager.OpenWindow(WindowType.Hero);
    }

    private void onShareBtnClick(UnityEngine.GameObject go)
    {
        gameObject.SetActive(false);
        Destroy(this.gameObject);
        ShareManager.Instance.Share(ShareType.Fashion, fashionId);

    }

    // Update is called once per frame
    void Update()
    {

    }
}
