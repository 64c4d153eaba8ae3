/*
 * On start, the attached label shows the translation of LanTag followed by ExtraSymbol.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class LanTrans : MonoBehaviour {
	public string LanTag;
	public string ExtraSymbol;

	// Use this for initialization
	void Start () {
		var lbl=GetComponent<UILabel>();	
		if(lbl!=null){
			lbl.text=TranslationHelper.Translate(LanTag)+ExtraSymbol;
		}
	}

}
