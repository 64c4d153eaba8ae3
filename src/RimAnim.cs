/*
 * Pulses the rim color of the shared material, and so of every renderer using it, from black to
 * white and back over about 100 frames.
 */
using UnityEngine;

public class RimAnim : MonoBehaviour {

	private Material m;
	private int t;
	private Color c;
	
	private void Awake()
	{
		m = GetComponent<Renderer>().sharedMaterial;
		
		c = new Color(1,1,1,1);
	}
	
	private void Update()
	{
		t+=2;
		if(t>100)
		{
			c.r = (200-t) * 0.01f;
			c.g = (200-t) * 0.01f;
			c.b = (200-t) * 0.01f;
		}
		else
		{
			c.r = t * 0.01f;
			c.g = t * 0.01f;
			c.b = t * 0.01f;
		}
		if(t>200)
			t = 0;
		m.SetColor("_RimColor",c);
	}
}
