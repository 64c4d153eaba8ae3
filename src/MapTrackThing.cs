/*
 * Loops a GameObject through the paths in PathList forever, in order. It idles for DelayIdle
 * seconds, moves along the next path at constant Speed with RunState shown, then waits that travel
 * time, shows IdleState and repeats; Move and OnTweenComplete start each other in turn.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapTrackThing : MonoBehaviour {
	public List<iTweenPath> PathList;

	public GameObject MobThing;
	public GameObject RunState;
	public GameObject IdleState;

	public float DelayIdle = 2f;
	public float Speed = 10f;

	/// <summary>
	/// Starts at -1 so the first _getPath call returns 0.
	/// </summary>
	private int currentPath = -1;

	private void Start() {
		StartCoroutine(Move());
	}

	private System.Collections.IEnumerator Move() {
		yield return new WaitForSeconds(DelayIdle);

		currentPath = _getPath();

		var path = PathList[currentPath].nodes.ToArray();
		var movetime = _getMoveTime(path);

		iTween.MoveTo(MobThing, iTween.Hash("path", path
			, "time", movetime, "easetype", "linear"));

		SwithState(1);

		StartCoroutine(OnTweenComplete(movetime));
	}

	private System.Collections.IEnumerator OnTweenComplete(float time) {
		// The end of the move is judged by waiting the same movetime.
		yield return new WaitForSeconds(time);

		SwithState(0);

		StartCoroutine(Move());
	}

	/// <summary>
	/// Any state other than 0 or 1 changes nothing.
	/// </summary>
	public void SwithState(int state) {
		if(state == 0) {
			IdleState.SetActive(true);
			RunState.SetActive(false);
		}else if(state == 1) {
			IdleState.SetActive(false);
			RunState.SetActive(true);
		}
	}

	private int _getPath() {
		var num = (currentPath + 1);
		// Wraps around, so a list of 3 cycles 0, 1, 2, 0.
		if(num >= PathList.Count) {
			num = 0;
		}
		return num;
	}

	private float _getMoveTime(Vector3[]path) {
		var distance = MapHelper.CalculateDistance(path);
		// For example, a 20-unit path at Speed 10 takes 2 seconds; linear easing keeps the pace
		// even.
		return distance / Speed;
	}
}
