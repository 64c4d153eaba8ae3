/*
 * Bobs the object's y between bottomY and topY at speed units per second. A shadow stays on the
 * ground at y 0 below the start position, shrinking as the object rises and growing as it falls.
 */
using UnityEngine;

public class UpDownAnim : MonoBehaviour {
	

	public float bottomY;
	
	public float topY;
	
	public float speed;
	
	Vector3 vec;

	Vector3 vecShadowPos;

	Vector3 vecShadowScale;

	public Transform shadow;

	Vector3 vecShadowMax; // 最大vecShadowScale

	float shadowSpeed;

	float shadowMinY;

	float shadowMinX;

	Transform myTransform;

	bool isUp;
	// Use this for initialization
	void Start () {
		myTransform=transform;

		vec=myTransform.position;

		vec.y=bottomY;

		myTransform.position=vec;

		isUp=true;

		vecShadowPos = myTransform.position;

		vecShadowPos.y = 0;

		vecShadowMax = new Vector3(1.5f, 4, 1f);

		vecShadowScale = vecShadowMax;

		shadowSpeed = speed*0.375f;

		// On the way up, the shadow's y scale falls by exactly the travel range and its x scale
		// falls at 0.375 times the speed. With topY - bottomY = 2, y goes from 4 to 2 and x goes
		// from 1.5 to 0.75.
		shadowMinY = vecShadowMax.y - (topY - bottomY);

		shadowMinX = shadowMinY*0.375f;

	}
	
	// Update is called once per frame
	void Update () {
		if(isUp){
			vec.y+=speed*Time.deltaTime;
			
			vecShadowScale.y -= speed * Time.deltaTime;
			vecShadowScale.x -= shadowSpeed * Time.deltaTime;

			// At each end, the position and shadow scale snap to their limits, so overshoot from
			// frame time does not build up.
			if(vec.y>topY){
				vec.y=topY;
				
				isUp=false;

				vecShadowScale.y=shadowMinY;
				vecShadowScale.x=shadowMinX;
			}
		}else{
			vec.y-=speed*Time.deltaTime;
			
			vecShadowScale.y += speed * Time.deltaTime;
			vecShadowScale.x +=shadowSpeed*Time.deltaTime;

			if(vec.y<bottomY){
				vec.y=bottomY;
				
				isUp=true;

				vecShadowScale = vecShadowMax;
			}
		}
		
		myTransform.position=vec;

		if (shadow != null) {
			shadow.position=vecShadowPos;

			shadow.localScale=vecShadowScale;		
		}
	}
}
