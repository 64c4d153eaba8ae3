/*
 * Holds one pooled atlas and the GameObject that hosts it, for DynamicAtlas.
 */
using UnityEngine;

public class AtlasParam : MonoBehaviour
{
	public AtlasParam()
	{
	}

	public UIAtlas atlas;

	public GameObject attachGo;
}
