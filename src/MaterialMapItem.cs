/*
 * One entry in a material source list. It is filled either from a Redirection through SetData or
 * from a chapter of copies through SetChapter, and sourceType records which. A chapter entry is
 * locked until the player's level reaches the lowest RequireLevel among its copies. It is flagged
 * passed only for elite chapters in which every copy with a nonzero RootID has been finished to
 * its CopyLevel with its chest rewarded. Locking also disables the collider, so the entry cannot
 * be clicked.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class MaterialMapItem : LoopItem
{
    public UITexture SourceTexture;
    public UILabel SourceName;
    public Redirection redirection;
    public GameObject LockObj;
    public UILabel UnlockLabel;
    public GameObject PassFlagObj;
    [HideInInspector]
    public MaterialSouceType sourceType;
    public ChapterSource chapterData;

    private BoxCollider _collider;

    void Awake()
    {
        // _collider must be fetched before SetLock, which enables or disables it.
        _collider = GetComponent<BoxCollider>();
        SetLock(false);
        SetPassed(false);
    }

    public override void SetData(object obj)
    {
        sourceType = MaterialSouceType.Item;
        redirection = (Redirection)obj;
        // Redirection types other than Campaign and Lottery, and a Campaign with an empty ID,
        // leave SourceName as it was.
        switch (redirection.Type)
        {
            case RedirectionType.Campaign:
                {
                    if (string.IsNullOrEmpty(redirection.ID))
                        break;
                    // The redirection ID is parsed as an integer campaign ID.
                    CampaignSource _source = SourceCache<CampaignSource>.GetSource(int.Parse(redirection.ID));
                    SourceName.text = _source.Name;
                    break;
                }
            case RedirectionType.Lottery:
                {
                    SourceName.text = "¡¾" + TranslationHelper.Translate("Msg_CJ") + "¡¿";
                    break;
                }
        }
    }

    public void SetChapter(ChapterSource chapter)
    {
        if (chapter == null)
            return;
        sourceType = MaterialSouceType.Copy;
        chapterData = chapter;
        SourceName.text = chapterData.Name;
        var _list = chapter.CopyList;
        bool _passed = true;
        // The value starts at 999 so that the first copy lowers it; an empty CopyList keeps 999
        // and leaves _passed true.
        int _minLevel = 999;
        for (int i = 0; i < _list.Count; i++)
        {
            if (_minLevel > _list[i].Data.RequireLevel)
                _minLevel = _list[i].Data.RequireLevel;
            // Copies with RootID 0 never affect the passed flag.
            if (_list[i].Data.RootID != 0)
            {
                var _history = CopyHelper.GetCopyHistory(_list[i].Data.RootID);
                if (_history == null || _history.MaxFinishedLevel < _list[i].Data.CopyLevel || _history.HasRewardedChest(_list[i].Data.CopyLevel) != true)
                {
                    _passed = false;
                }
            }
        }
        SetPassed(chapterData.Type == CopyType.Elite && _passed);
        // Example: a lowest RequireLevel of 20 with a player at level 18 locks the entry and shows
        // level 20.
        SetLock(_minLevel > LocalCache.Gamer.Level, _minLevel);
    }

    public void SetLock(bool isLock, int level = 0)
    {
        _collider.enabled = !isLock;
        if (isLock)
        {
            SourceTexture.color = Color.black;
            NGUITools.SetActive(LockObj, true);
            // Level 0 clears the label; otherwise the level number is followed by two translated
            // strings.
            UnlockLabel.text = level == 0 ? string.Empty : level + TranslationHelper.Translate("Msg_J") + TranslationHelper.Translate("Msg_JSn");
        }
        else
        {
            SourceTexture.color = Color.white;
            NGUITools.SetActive(LockObj, false);
        }
    }

    public void SetPassed(bool isPass)
    {
        NGUITools.SetActive(PassFlagObj, isPass);
    }
}
