/*
 * Lets the player pick one of four equipment rarities and returns the choice through a callback.
 * Show stores the callback and activates the panel. Each rarity button sets chooseRarity and moves
 * the highlight, and confirm hides the panel and invokes the callback.
 */
using UnityEngine;
using System;
using Destiny.Game;


public class EquipQualityPanel : EffectAnimator
{
    public GameObject BtnRarityGreen;
    public GameObject BtnRarityBlue;
    public GameObject BtnRarityPurple;
    public GameObject BtnRarityWhite;

    public GameObject BtnConfirm;
   
    /// <summary>
    /// Holds the Rarity default until a button is clicked; confirm sends that default if nothing
    /// was picked.
    /// </summary>
    private Rarity chooseRarity;

    public Action<Rarity, bool> CallBack;

    /// <summary>
    /// The highlighted button; it is null until the first pick, so the first click has nothing to
    /// dim.
    /// </summary>
    private GameObject currentRarity;

    private void Start()
    {
        // All buttons start dimmed to 0.4 alpha, and the selected one is raised to 1.
        BtnRarityGreen.GetComponent<UISprite>().alpha = 0.4f;
        BtnRarityBlue.GetComponent<UISprite>().alpha = 0.4f;
        BtnRarityPurple.GetComponent<UISprite>().alpha = 0.4f;
        BtnRarityWhite.GetComponent<UISprite>().alpha = 0.4f;

        UIEventListener.Get(BtnRarityGreen).onClick = OnGreenClick;
        UIEventListener.Get(BtnRarityBlue).onClick = OnBlueClick;
        UIEventListener.Get(BtnRarityPurple).onClick = OnPurpleClick;
        UIEventListener.Get(BtnRarityWhite).onClick = OnWhiteClick;

        UIEventListener.Get(BtnConfirm).onClick = OnConfirmClick;
    }

    public void Show(Action<Rarity, bool> _callback)
    {
        CallBack= _callback;
        NGUITools.SetActive(gameObject, true);
    }

    private void OnGreenClick(GameObject go)
    {
        // Green maps to Uncommon, blue to Rare, purple to Epic and white to Common.
        chooseRarity = Rarity.Uncommon;
        if (currentRarity != null)
        {
            currentRarity.GetComponent<UISprite>().alpha = 0.4f;
        }
        currentRarity = BtnRarityGreen;
        currentRarity.GetComponent<UISprite>().alpha = 1f;
    }

    private void OnBlueClick(GameObject go)
    {
        chooseRarity = Rarity.Rare;
        if (currentRarity != null)
        {
            currentRarity.GetComponent<UISprite>().alpha = 0.4f;
        }
        currentRarity = BtnRarityBlue;
        currentRarity.GetComponent<UISprite>().alpha = 1f;
    }

    private void OnPurpleClick(GameObject go)
    {
        chooseRarity = Rarity.Epic;
        if (currentRarity != null)
        {
            currentRarity.GetComponent<UISprite>().alpha = 0.4f;
        }
        currentRarity = BtnRarityPurple;
        currentRarity.GetComponent<UISprite>().alpha = 1f;
    }

    private void OnWhiteClick(GameObject go)
    {
        chooseRarity = Rarity.Common;
        if (currentRarity != null)
        {
            currentRarity.GetComponent<UISprite>().alpha = 0.4f;
        }
        currentRarity = BtnRarityWhite;
        currentRarity.GetComponent<UISprite>().alpha = 1f;
    }

    private void OnConfirmClick(GameObject go)
    {
        // Without a callback, confirm does nothing and the panel stays open; the second argument
        // passed is false here.
        if (CallBack !=null)
        {
            NGUITools.SetActive(gameObject, false);
            CallBack(chooseRarity, false);
        }
    }
}
