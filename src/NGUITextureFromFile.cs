/*
 * Sets the assigned UITexture's image from TexturePath on Awake and whenever Refresh is called.
 * The widget is resized only when both Width and Height are positive.
 */
using UnityEngine;


[RequireComponent(typeof(UITexture))]
[ExecuteInEditMode]
public class NGUITextureFromFile : MonoBehaviour {

	public string TexturePath;
	public int Width;
	public int Height;
	
	/// <summary>
	/// Set in the inspector. When it is null, Awake and Refresh do nothing.
	/// </summary>
	public UITexture texture;
	private bool inited=false;

	private void Awake()
	{
		if(texture!=null)
		{
			texture.mainTexture = TextureLoadManager.GetTexture(TexturePath, false);
			if(Width>0 && Height>0)
			{
				texture.width=Width;
				texture.height=Height;
			}

			inited = true;
		}
	}
	
	public void Refresh () {
		if(texture!=null)
		{
			texture.mainTexture = TextureLoadManager.GetTexture(TexturePath, false);
			if(Width>0 && Height>0)
			{
				texture.width=Width;
				texture.height=Height;
			}
		}
	}
}
