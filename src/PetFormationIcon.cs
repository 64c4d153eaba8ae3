/*
 * Stores the given pet in PetData without changing either sprite.
 */
using Destiny.Game;
using UnityEngine;

public class PetFormationIcon : MonoBehaviour, IDataFill
{
	public UISprite Icon;
	public UISprite Frame;
	public Pet PetData;

	public void SetData(object obj)
	{
		PetData = (Pet)obj;
	}
}
