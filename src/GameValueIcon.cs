/*
 * Displays either a game value or an item as an icon with a formatted amount, filled through
 * IDataFill.SetData or the type-and-value overload. The shown GameValue is kept in gameValue,
 * which ValueData, Type, the tooltip handler and NeedCheck read. A tooltip handler is wired in
 * Start only when the icon sprite has a BoxCollider.
 */
using Destiny.Framework;
using Destiny.Game;
using Destiny.Tools;
using UnityEngine;
using UnityEngine;


public class GameValueIcon : MonoBehaviour, IDataFill {

	public bool NeedSnap;
	public UISprite IconSprite;
	public UILabel ValueLabel;

	public GameValue ValueData { get { return gameValue; } }
    public GameValueType Type
    {
        // Once a GameValue has been set, its type is returned; the value stored in _type is used
        // only while gameValue is null.
        get { return gameValue==null ? _type : gameValue.Type; }
        set
        {
            // Setting Type shows only the icon and clears the amount; it does not replace
            // gameValue.
            _type = value;
            UIHelper.SetIcon(IconSprite, UIHelper.GetCostTypeSpriteName(value), "icon_gold", 0, 0);
            IconSprite.MakePixelPerfect();
            ValueLabel.text = string.Empty;
        }
    }

	private GameValue gameValue;
    private ItemSource itemData;
    private GameValueType _type;

    void Start()
	{
        if(IconSprite!=null && IconSprite.GetComponent<BoxCollider>()!=null)
		    UIEventListener.Get(IconSprite.gameObject).onTooltip = onIconPress;
	}

	public void SetData(object obj)
	{
        // A null object hides the icon; objects that are neither GameValue nor Item are ignored.
        if (obj == null)
        {
            UnityHelper.SetGOActive(this, false);
            return;
        }
        if (obj is GameValue)
        {
            setValue(obj as GameValue);
        }
        else if(obj is Item)
        {
            setItem(obj as Item);
        }
	}

	void setValue(GameValue value)
	{
		gameValue = value;
		if (gameValue == null)
		{
			UnityHelper.SetGOActive(this, false);
			return;
		}

		UnityHelper.SetGOActive(this, true);
        UIHelper.SetIcon(IconSprite, UIHelper.GetCostTypeSpriteName(gameValue.Type), "icon_gold", 0, 0);
		ValueLabel.text = MathHelper.ToDigital(gameValue.Value);
	}

	void setItem(Item item)
	{
		if (item == null)
		{
			UnityHelper.SetGOActive(this, false);
			return;
		}

		// setItem does not touch gameValue, so ValueData still returns the value shown before the
		// item.
		UnityHelper.SetGOActive(this, true);
        ItemUIHelper.SetItemAtlas(IconSprite, item.Data);
        ItemUIHelper.SetItemIcon(IconSprite, item.Data);
        ValueLabel.text = MathHelper.ToDigital(item.Number);
	}

    public void SetData(GameValueType type,int value)
    {
        // This overload replaces gameValue but leaves the GameObject's active state as it is.
        gameValue = new GameValue(type, value, 0);
        UIHelper.SetIcon(IconSprite, UIHelper.GetCostTypeSpriteName(type), "icon_gold", 0, 0);
        ValueLabel.text = MathHelper.ToDigital(value);
    }

	private void onIconPress(GameObject go, bool isPress)
	{
		if (isPress)
		{
		    // The tip is shown only when the helper returns non-empty text for the value.
		    string rst = GamerHelper.ShowGameValueTips(ValueData);
            if (!string.IsNullOrEmpty(rst))
                Tip.ShowGameValeTips(ValueData, go, TipPosition.Normal);
		}
		else
		{
			Tip.Hide();
		}
	}

    /// <summary>
    /// Write-only: true colours the amount against what the gamer holds, and false does nothing.
    /// </summary>
    public bool NeedCheck
    {
        set
        {
            if (value && gameValue != null)
                UnityHelper.CheckValue(ValueLabel, gameValue.Value,
                    GameValueHelper.GetGameValue(LocalCache.Gamer, gameValue.Type));
        }
    }
}
