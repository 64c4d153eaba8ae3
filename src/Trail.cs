/*
 * Drives a WeaponTrail from LateUpdate. TrailStart and TrailStop switch it on and off only when
 * the state actually changes, and each frame it is sampled at fixed 0.003-second sub-steps.
 */
using UnityEngine;

public class Trail : MonoBehaviour
{
	private void Start()
	{
		this.TrailObj.SetTime(0f, 0f, 1f);
		this.isStop = true;
	}
	public void TrailStart()
	{
		if (this.isStop)
		{
			this.TrailObj.SetTime(2f, 0f, 1f);
			this.TrailObj.StartTrail(0.5f, 0.4f);
			this.isStop = false;
		}
	}
	public void TrailStop()
	{
		if (!this.isStop)
		{
			this.TrailObj.SetTime(0f, 0f, 1f);
			this.TrailObj.ClearTrail();
			this.isStop = true;
		}
	}
	private void LateUpdate()
	{
		// The clamp caps a long frame at about 22 sub-steps (0.066 / 0.003).
		this.t = Mathf.Clamp(Time.deltaTime, 0f, 0.066f);
		if (this.t > 0f)
		{
			// With t = 0.01 and tempT = 0, the loop runs 4 times (0.003 to 0.012), and the 0.002
			// overshoot is carried into the next frame.
			while (this.tempT < this.t)
			{
				this.tempT += this.animationIncrement;
				if (this.TrailObj.time > 0f)
				{
					this.TrailObj.Itterate(Time.time - this.t + this.tempT);
				}
				else
				{
					this.TrailObj.ClearTrail();
				}
			}
			this.tempT -= this.t;
			if (this.TrailObj.time > 0f)
			{
				this.TrailObj.UpdateTrail(Time.time, this.t);
			}
		}
	}
	private void OnDestroy()
	{
		this.TrailObj = null;
	}
	public WeaponTrail TrailObj;
	private float t;
	private float tempT;
	private bool isStop;
	private float animationIncrement = 0.003f;
}
