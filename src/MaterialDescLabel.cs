/*
 * Shows one attribute bonus as its translated name followed by a plus-signed value, such as "name:
 * +5".
 */
using UnityEngine;
using Destiny.Game;

public class MaterialDescLabel : MonoBehaviour {

	public UILabel TxtAttName;
	public UILabel TxtAttValue;

	void Start () {
	
	}

	public void SetData(object data) {
		// Data of any other type is ignored, and the labels keep their text.
		if (data is AttributeValue)
		{
			var att = (AttributeValue)data;
			if (att != null)
			{
				TxtAttName.text = TranslationHelper.Translate(UnityHelper.EnumToString<AttributeType>(att.Type)) + ":";
				TxtAttValue.text = "+" + att.Value;
			}
		}
	}
}
