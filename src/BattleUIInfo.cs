/*
 * Shows a label for a given number of seconds, then despawns itself to the "BattleSpawn" pool if
 * it came from it, or destroys itself otherwise.
 */
using UnityEngine;
using PathologicalGames;
public class BattleUIInfo : MonoBehaviour
{
	public UILabel label;

	private float curTime = 0;
	private bool show = false;
	private float showTime = 0;

	private void Awake()
	{
		label.text = string.Empty;
	}

	public void SetData(string info, float time)
	{
		label.text = info;
		showTime = time;
		show = true;
		// Resetting the timer lets a pooled instance be reused with a fresh duration.
		curTime = 0;
	}

	private void Update()
	{
		if (show)
		{
			curTime += Time.deltaTime;

			if (curTime >= showTime)
			{
				show = false;
				SpawnPool pool = PoolManager.Pools["BattleSpawn"];

				if (pool.IsSpawned(transform))
				{
					pool.Despawn(transform);
				}
				else
				{
					Destroy(this.gameObject);
				}
			}
		}
	}
}
