using System;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// A slot of the forge holding one chosen crystal; a click hands the slot to OnItemAction.
/// </summary>
public class MoJingForgeFormationItem : MonoBehaviour
{
    public MoJingIcon Icon;
    public GameObject ForgeEffect;

    public Action<MoJingForgeFormationItem> OnItemAction;

    public MoJing_UI mMoJingData;

    public MoJing_UI myMojing { get { return mMoJingData; } }

    public string MoJingUnique { get { return mMoJingData == null ? string.Empty : mMoJingData.UniqueID.ToString(); } }

    public void SetData(MoJing_UI data)
    {
        mMoJingData = data;
        NGUITools.SetActive(Icon.gameObject, true);
        Icon.RenewIcon(data.Data, data.IsMaterial, data.NeedEnergy, data.HasEquip);
    }

    public void Clear()
    {
        mMoJingData = null;
        NGUITools.SetActive(Icon.gameObject, false);
    }

    /// <summary>
    /// The crystal goes into the forge.
    /// </summary>
    public void ExecuteForge()
    {
        if (mMoJingData == null) return;
        NGUITools.SetActive(ForgeEffect, false);
        NGUITools.SetActive(ForgeEffect, true);
        Clear();
    }

    void OnClick()
    {
        if (OnItemAction != null) OnItemAction(this);
    }
}
