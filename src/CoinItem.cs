/*
 * Fills a list cell from a GameValue, showing the translated name of its type and its amount as
 * plain text.
 */
using UnityEngine;
using Destiny.Game;

public class CoinItem : LoopItem {

	public UILabel TxtType;
	public UILabel TxtNumber;

	public GameValue dataValue;

	public override void SetData (object obj)
	{
		dataValue = (GameValue)obj;
		
		TxtType.text = TranslationHelper.Translate(UnityHelper.EnumToString<GameValueType>(dataValue.Type));
		TxtNumber.text = dataValue.Value.ToString();
	}

}
