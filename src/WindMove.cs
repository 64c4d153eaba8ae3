/*
 * Moves the object outward in a spiral from its start point: the radius grows 0.2 per step while
 * the turn per step shrinks by 0.92, for about 8.75 radians in total.
 */
using UnityEngine;

public class WindMove : MonoBehaviour 
{
	private float angleSpd;	//角度步长
	private float angle; //角度
	private float StartAngleSpd = -0.7f;//开始时的角度步长
	public float StartRange;//开始时的范围
	private float dis;//距离
	private Vector3 centerPosition;
	private float speed = 0.2f;
	
	void Start ()
	{
		centerPosition = transform .position ;
		angleSpd = StartAngleSpd;
		angle =  Random.Range (0f,5f);
		dis = 0;
	}

	void FixedUpdate ()
	{
		dis += speed;
		if(angleSpd<0)
			angle += angleSpd;
		transform.position = centerPosition + new Vector3(Mathf.Sin(angle)*dis,0, Mathf.Cos(angle) *dis);
		angleSpd *= 0.92f ;
	}
}
