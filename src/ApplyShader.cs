/*
 * On start, gathers the materials of this object's renderer and all child renderers, then gives
 * each material the shader found by its current shader name.
 */
using System.Collections.Generic;
using UnityEngine;

public class ApplyShader : MonoBehaviour {

	// Use this for initialization
	void Start () {
		var rderers=GetComponentsInChildren<Renderer>();
		var curRender=GetComponent<Renderer>();
		List<Material> materials=new List<Material>();
		if(curRender!=null){
			materials.AddRange(curRender.materials);
		}
		for(int i=0;i<rderers.Length;i++){
			materials.AddRange(rderers[i].materials);
		}
		var length=materials.Count;
		// All names are read before any shader is replaced, one per material in list order.
		string[] shaderNames=new string[length];
		for(int i=0;i<materials.Count;i++){
			shaderNames[i]=materials[i].shader.name;
		}
		for (int i=0;i<materials.Count;i++){
			materials[i].shader=Shader.Find(shaderNames[i]);
		}
	}
}
