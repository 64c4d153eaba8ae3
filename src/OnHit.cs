using UnityEngine;

/// <summary>
/// 名前：受击反应
/// 备注：角色受击反应，颜色呈闪烁状态，位置发生抖动
/// </summary>
public class OnHit : MonoBehaviour 
{
	private SkinnedMeshRenderer[] renderers;
	private Vector3 direction;
	private float color = 0.5f;
	private float shake = 0.05f;
	private bool forward = true;

	void Start () 
	{
		renderers = GetComponentsInChildren<SkinnedMeshRenderer>();
		// Every skinned renderer starts tinted to (1, 0.5, 0.5) and fades back to white.
		for(int i = 0; i < renderers.Length; i++)
		{
			renderers[i].material.SetColor("_Color", new Color(1,color,color));
		}
		direction = transform .right .normalized ;
	}
	
	void FixedUpdate () 
	{
		// The tint reaches 1 after five steps; half a step of slack lets the fifth step, a float
		// error above 1, still set it to white.
		color += 0.1f;
		if(forward)
			shake -= 0.01f;
		if(color < 1.05f)
		{
			for(int i = 0; i < renderers.Length; i++)
			{
				renderers[i].material.SetColor("_Color", new Color(1,color,color));
			}
		}
		if(shake > 0)
		{
			// Moves in alternating directions on each step, and shake shrinks by 0.01 before every
			// outward step, so each return undoes its outward move and the motion fades to nothing.
			transform.Translate(direction.x *shake*( !forward ?-1:1), 0, direction.z*shake*(!forward?-1:1));
			forward = !forward;
		}
		// The component removes itself and leaves the object in place.
		if(color >= 1 && shake <= 0)
			Destroy(this);
	}
}
