/*
 * Component whose empty Start method adds no behavior.
 */
using UnityEngine;

public class FormationListHeroCollier : MonoBehaviour
{
	private void Start()
	{
	}
}
