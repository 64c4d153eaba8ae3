using Destiny.Game;
using UnityEngine;

/// <summary>
/// The icon of a crystal: its sprite, its rarity frame, and marks for a material crystal that
/// needs energy and for one worn by a hero.
/// </summary>
public class MoJingIcon : MonoBehaviour
{
    public UISprite spIcon;
    public UISprite spFrame;
    public GameObject MaterialObj;
    public GameObject EnergyObj;
    public GameObject EquipObj;

    public void RenewIcon(MoJingSource data, bool isMaterial, bool needEnergy, bool isEquiped)
    {
        spIcon.spriteName = data == null ? string.Empty : data.Icon;
        spFrame.spriteName = data == null ? string.Empty : ItemUIHelper.GetItemRarityBottom(data.Rarity);
        NGUITools.SetActive(MaterialObj, isMaterial);
        NGUITools.SetActive(EnergyObj, needEnergy);
        NGUITools.SetActive(EquipObj, isEquiped);
    }
}
