/*
 * Shows the requirements of one licence level: the licence info panel plus target labels that
 * compare the gamer's current values with the level's required ones. Left and right buttons step
 * to the neighbouring level by Order. The source list is sorted in descending Order in Start, and
 * SetData loads it again if it is called before Start.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;
using System.Linq;

public class VentureLicenceLevelup : MonoBehaviour {
	public LicenceInfo licenceInfo;
	public List<LicenceTargetLabel> ListLicenceTarget;
    public GameObject BtnLeft;
    public GameObject BtnRight;

    private VentureLicenceController _controller;
    private List<VentureLicenceSource> listSource;
    private int currentIndex;

    public Transform EmptyObj;

	void Start () {
		_controller = GetComponentInParent<VentureLicenceController>();
        UIEventListener.Get(BtnLeft).onClick = OnLeftClick;
        UIEventListener.Get(BtnRight).onClick = OnRightClick;
        listSource = SourceCache<VentureLicenceSource>.GetSourceList().OrderByDescending(t => t.Order).ToList();
       
	}

	/// <summary>
	/// A VentureLicenceID of 0 is shown as level 1.
	/// </summary>
	public void RefreshDisplay()
	{
		NGUITools.SetActive (this.gameObject, true);
		SetData(LocalCache.Gamer.VentureLicenceID==0?1:LocalCache.Gamer.VentureLicenceID);
	}

    /// <summary>
    /// The level is found by Order. When no source matches, the method returns with currentIndex
    /// already updated and the display unchanged.
    /// </summary>
    public void SetData(int licenceIndex) {
        if (listSource == null) {
            listSource = SourceCache<VentureLicenceSource>.GetSourceList().OrderByDescending(t => t.Order).ToList();
        }
        currentIndex = licenceIndex;
        VentureLicenceSource licenceSource = listSource.Find(t => t.Order == licenceIndex);
        if (licenceSource == null) {
            return;
        }
        licenceInfo.SetData(licenceSource);
        // Every label is reset first, so a slot not used by this level shows nothing left over
        // from the previous one.
        for (int i = 0; i < ListLicenceTarget.Count; i++) {
            ListLicenceTarget[i].Reset();
        }

        // index counts the filled label slots. Each requirement fills the next slot in the order
        // gamer level, total heroes, then heroes at a fighting power, and is skipped when its
        // value is 0 or no slot is left. For example, with a level requirement of 0 and hero
        // requirements of 10 and 3, slots 0 and 1 are used.
        int index = 0;
        if (licenceSource.RequireGamerLevel > 0 && ListLicenceTarget.Count > index) {
            ListLicenceTarget[index].SetTarget(
                string.Format("{0}{1}{2}",  TranslationHelper.Translate("Msg_XYLTDJ"), ConstValue.LeftPackageType1, licenceSource.RequireGamerLevel),
                LocalCache.Gamer.Level, licenceSource.RequireGamerLevel);
            index++;
        }
        if (licenceSource.RequireTotalHeroNumber > 0 && ListLicenceTarget.Count > index) {
            ListLicenceTarget[index].SetTarget(
                string.Format("{0} {1}{2}{3} ", TranslationHelper.Translate("Msg_XYYXZS"), licenceSource.RequireTotalHeroNumber, ConstValue.LeftPackageType1, TranslationHelper.Translate("Msg_G")),
                LocalCache.Gamer.HeroList.Count, licenceSource.RequireTotalHeroNumber);
            index++;
        }

        if (licenceSource.HeroRequire.RequireNumber > 0 && ListLicenceTarget.Count > index) {
            // Counts the owned heroes whose Fighting is at least the required value.
            int count = LocalCache.Gamer.HeroList.Count(h => h.Fighting >= licenceSource.HeroRequire.RequireFighting);
            ListLicenceTarget[index].SetTarget(
                string.Format("{0}{1}{2}{3}{4} {5}", TranslationHelper.Translate("Msg_XY"), ConstValue.LeftPackageType1, licenceSource.HeroRequire.RequireNumber, ConstValue.LeftPackageType1, TranslationHelper.Translate("Msg_GYXZLDD"), licenceSource.HeroRequire.RequireFighting),
                count, licenceSource.HeroRequire.RequireNumber);
            index++;
        }

        // The empty placeholder is hidden by zero scale when any target was shown, and gets full
        // scale otherwise.
        EmptyObj.localScale = index > 0 ? Vector3.zero : Vector3.one;
    }

    /// <summary>
    /// Looks for the source whose Order is one below currentIndex. At the lowest Order none is
    /// found and the click does nothing.
    /// </summary>
    private void OnLeftClick(GameObject go) {
        VentureLicenceSource source = listSource.Find(t => t.Order ==currentIndex-1);
        if (source != null) {
            SetData(source.SourceID);
        }
    }

    /// <summary>
    /// Looks for the source whose Order is one above currentIndex. Nothing happens past the highest
    /// Order.
    /// </summary>
    private void OnRightClick(GameObject go) {
        VentureLicenceSource source = listSource.Find(t => t.Order == currentIndex + 1);
        if (source != null) {
            SetData(source.SourceID);
        }
    }
}
