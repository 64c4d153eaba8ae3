/*
 * Shows how many of the feed item the player holds and how many coins breaking down the stored
 * stone fragments would give, then enables the break-down button from that total. RefreshDisplay
 * recomputes totalGainCoin and OnDecomposeClick reads it, so the click check uses the last refresh
 * rather than live data.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class AcademyDecomposeContent : MonoBehaviour {
    public UILabel TxtGodCoin;
    public UILabel TxtGainCoin;
    public List<AcademyDecomposeItem> listDecomposeItem;
    public GameObject BtnDecompose;
    public GameObject BtnQA;

    private AcademyBuildingController _controller;

    private int totalGainCoin = 0;

    void Start() {
        _controller = FindObjectOfType<AcademyBuildingController>();
        UIEventListener.Get(BtnDecompose).onClick = this.OnDecomposeClick;
        UIEventListener.Get(BtnQA).onClick = this.onQAPress;
    }

    #region 显示相关

    public void RefreshDisplay() {
        TxtGodCoin.text = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, PetUIHelper.GetFeedPetItemID()).ToDigital();

        List<DecomposeStone_UI> equipList = AcademyUIHelper.ToDecomposeStone(LocalCache.Gamer.PetData.StoneFragmentList);

        // Reset before summing so repeated refreshes do not add up. Each slot's SetData returns
        // its own gain, so slots worth 3, 0 and 5 give 8.
        totalGainCoin = 0;
        for (int i = 0; i < equipList.Count; i++) {
            totalGainCoin += listDecomposeItem.Get(i).SetData(equipList.Get(i));
        }

        TxtGainCoin.text = totalGainCoin.ToDigital();
        // The button is enabled only when the summed gain is above zero.
        BtnDecompose.SetButtonEnable(totalGainCoin > 0, false);
    }

    #endregion

    #region input

    private void OnDecomposeClick(GameObject go) {
        // A total of zero or less shows a translated message instead of the confirm dialog.
        if (totalGainCoin <= 0) {
            UIManager.ShowTransMessage(this, "Msg_NoDecomposeDestiny", false);
            return;
        }
        Confirm.Show(
            TranslationHelper.Translate("Msg_Alert"),
            TranslationHelper.Translate("Msg_DoDecomposeRepeatDestiny"),
            delegate {
            },
            null); 
    }

    private void onQAPress(GameObject go) {
        // Four translated rule lines, each ending in a full stop and joined by a literal
        // backslash-n sequence. The Tip renders the text anchored to the pressed button.
        string textStr =
            "◆ " + TranslationHelper.Translate("Msg_MGTMJKCY1G") + "。\\n" +
            "◆ " + TranslationHelper.Translate("Msg_ZFHDDTMKYTGFJLHDTSSW") + "。\\n" +
            "◆ " + TranslationHelper.Translate("Msg_PZYGDTMFJSHDDSWYYD") + "。\\n" +
            "◆ " + TranslationHelper.Translate("Msg_TSSWKYYTSDSJ") + "。";

        Tip.ShowNormalTip(
            "" + TranslationHelper.Translate("Msg_FJGZ") + "",
            textStr, 
            go, 
            TipPosition.LeftAbreast,
            null, 
            false);
    }

    #endregion
}
