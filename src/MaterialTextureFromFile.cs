/*
 * Loads TexturePath as the main texture of this renderer's material, in Awake and again in Start,
 * including in edit mode.
 */
using UnityEngine;


[ExecuteInEditMode]
public class MaterialTextureFromFile: MonoBehaviour {
	public string TexturePath;
	private Material mat;
	private bool inited=false;

	private Material FindMaterial()
	{
		Renderer r = this.GetComponent<Renderer>();
		if(r==null) return null;
		// In play mode this edits the renderer's own material instance. In edit mode it edits the
		// shared asset, which affects every user of it.
		return Application.isPlaying ? r.material : r.sharedMaterial;
	}

	private void Awake()
	{
		if(mat==null)
		{
			mat=FindMaterial();
		}

		if(mat!=null)
		{
			mat.mainTexture = TextureLoadManager.GetTexture(TexturePath, false);
			inited=true;
		}
	}

	void Start () {
		if(mat==null)
		{
			mat=FindMaterial();
		}
		
		if(mat!=null)
		{
			mat.mainTexture = TextureLoadManager.GetTexture(TexturePath, false);
			inited = true;
		}
	}


}
