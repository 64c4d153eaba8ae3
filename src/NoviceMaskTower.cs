/*
 * Places a mask sprite over a target collider and destroys itself on NoviceClick. Refresh snaps
 * the sprite into place, or, after StartMove, Update slides it there over moveTime.
 */
using UnityEngine;

public class NoviceMaskTower : MonoBehaviour
{
	public BoxCollider Collider;
	public UISprite Spr;

	bool _InMove = false;
	Vector3 OriPosition;
	Vector3 NewPosition;
	float time;
	float moveTime = 0.5f;

	void Start ()
	{
		ClientNotifier.GetInstance ().Bind<NoviceMaskTower> (this);
	}

	void OnDestroy ()
	{
		ClientNotifier.GetInstance ().Unbind<NoviceMaskTower> (this);
	}

	public void Refresh (Transform targetTransform, BoxCollider targetCollider, int x, int y)
	{
		// The sprite is smaller than the collider: a 400 by 80 collider gives a 300 by 70 sprite.
		Spr.width = (int)(targetCollider.size.x - 100);
		Spr.height = (int)(targetCollider.size.y - 10);
		if (_InMove) {
			OriPosition = Spr.transform.localPosition;
			NewPosition = Spr.transform.parent.InverseTransformPoint (targetTransform.position);
			NewPosition += new Vector3 (x, y);
		} else {
			Spr.transform.position = targetTransform.position;
			Spr.transform.localPosition += new Vector3 (x, y);
		}
	}

	public void StartMove ()
	{
		_InMove = true;
		time = 0.0f;
	}

	void Update ()
	{
		if (_InMove) {
			time += Time.deltaTime;
			// Progress is clamped at 1, so with moveTime 0.5 the sprite is halfway at 0.25 s.
			Spr.transform.localPosition = OriPosition + (NewPosition - OriPosition) * Mathf.Min (time / moveTime, 1);
			if (time > moveTime) {
				_InMove = false;
			}
		}
	}

    [Observer(GameLogType.NoviceClick)]
    public void OnHide(GameEvent ge)
    {
        Destroy(gameObject);
    }
}
