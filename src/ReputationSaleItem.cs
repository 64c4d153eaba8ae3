using UnityEngine;

/// <summary>
/// Holds references to an item icon and a number label. The Start method is empty.
/// </summary>
public class ReputationSaleItem : MonoBehaviour {
    public ItemIcon Item;
    public UILabel TxtNumber;
	// Use this for initialization
	void Start () {
	
	}
}
