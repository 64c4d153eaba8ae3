/*
 * A holder for a Transform and a NavMeshAgentExtend, with no behavior.
 */
using UnityEngine;

public class TransformNavMeshPair
{
    public Transform Trans;
    public NavMeshAgentExtend Nav;
}
