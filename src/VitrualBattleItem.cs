using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// One battle entry row. SetData shows the name, description and a mode sprite, and the start
/// button reports the entry's ID through OnStartAction. Null data hides the row.
/// </summary>
public class VitrualBattleItem : MonoBehaviour, IDataFill
{
    public UISprite spIcon;
    public UILabel txtName;
    public UILabel txtDesc;
    public ButtonBase btnStart;

    public System.Action<int> OnStartAction;
    private SciamachySource mSource;

    void Start()
    {
        UIEventListener.Get(btnStart.gameObject).onClick = onStartClick;
    }

    public void SetData(object obj)
    {
        // A direct cast: null hides the row, and an object that is not a SciamachySource throws.
        mSource = (SciamachySource)obj;
        if (mSource == null)
        {
            UnityHelper.SetGOActive(this, false);
            return;
        }

        UnityHelper.SetGOActive(this, true);

        txtName.text = mSource.Name;
        txtDesc.text = mSource.Description;
        btnStart.SetButtonEnable(true);
        // Normal mode gets "img_zhandou00" and every other mode "img_zhandou01".
        spIcon.spriteName = mSource.Mode == SciamachyMode.Normal ? "img_zhandou00" : "img_zhandou01";
    }

    private void onStartClick(GameObject go)
    {
        if (OnStartAction != null && mSource != null)
        {
            OnStartAction(mSource.SciamachyID);
        }
    }
}
