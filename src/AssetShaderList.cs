/*
 * Keeps an array of Shader references in a public field that Unity serializes on this component.
 */
using UnityEngine;

public class AssetShaderList : MonoBehaviour
{
    public Shader[] shdader;
}
