/*
 * Holds two labels meant to show attack and defense type text.
 */
using UnityEngine;

public class FormationCaptainTipPanel_1 : MonoBehaviour
{
	public UILabel txtAttackTypes;
	public UILabel txtDefenseTypes;

	void Start()
	{
	}
}
