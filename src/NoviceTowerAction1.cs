/*
 * Animates the tower view for a tutorial step. In the first second the camera zooms from
 * orthographic size 1 toward 0.5 and the panel slides toward (0, 300, 0). From 5 to 6 seconds both
 * move back, and nothing changes in between.
 */
using UnityEngine;

public class NoviceTowerAction1 : MonoBehaviour
{
	TowerCamera _TowerCamera;

	Transform _TowerPanel;
	float _StartTime = 0.0f;
	Vector3 _StartVec;
	Vector3 _EndVec = new Vector3 (0, 300, 0);

	void Start ()
	{
		_TowerCamera = FindObjectOfType<TowerCamera> ();
		_TowerPanel = GameObject.Find ("TowerRoot/UI Root/Tower/TowerPanel").transform;
		_StartVec = _TowerPanel.localPosition;
	}
		
	void Update ()
	{
		_StartTime += Time.deltaTime;
		if (_StartTime < 1) {
			// At 0.5 s the size is 0.75 and the panel is halfway.
			_TowerCamera.curCamera.orthographicSize = 1 - _StartTime * 0.5f;
			if (_TowerCamera.curCamera.orthographicSize < 0.5f) {
				_TowerCamera.curCamera.orthographicSize = 0.5f;
			}
			float t = _StartTime > 1 ? 1 : _StartTime;
			_TowerPanel.localPosition = _StartVec + (_EndVec - _StartVec) * t / 1;
		} else if (_StartTime >= 5 && _StartTime <= 6) {
			_TowerCamera.curCamera.orthographicSize = 0.5f + (_StartTime - 5) * 0.5f;
			if (_TowerCamera.curCamera.orthographicSize > 1)
				_TowerCamera.curCamera.orthographicSize = 1;
			float t = _StartTime > 6 ? 1 : _StartTime - 5;
			_TowerPanel.localPosition = _EndVec + (_StartVec - _EndVec) * t / 1;
		}
	}
}
