using UnityEngine;


/// <summary>
/// Runs in edit mode too.
/// </summary>
[ExecuteInEditMode]
public class MaterialTextureFromFile: MonoBehaviour {
	public string TexturePath;
	private Material mat;
	private bool inited=false;

	private void Awake()
	{
		if(mat==null)
		{
			mat=this.GetComponent<Material>();
		}

		if(mat!=null)
		{
			mat.mainTexture = TextureLoadManager.GetTexture(TexturePath, false);
			inited=true;
		}
	}

	/// <summary>
	/// Repeats the Awake assignment for a material that was not found there.
	/// </summary>
	void Start () {
		if(mat==null)
		{
			mat=this.GetComponent<Material>();
		}
		
		if(mat!=null)
		{
			mat.mainTexture = TextureLoadManager.GetTexture(TexturePath, false);
			inited = true;
		}
	}


}
