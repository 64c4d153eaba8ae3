/*
 * Each frame, maps the hero's MaxPos and the boss's z position onto two sliders, as fractions of
 * the span given to SetData, clamped to 0..1.
 */
using Destiny.Game;

public class BattleTrackUI : UnityEngine.MonoBehaviour
{
	public UISlider SliderHero;
	public UISlider SliderBoss;

	private float start;
	private float end;
	private float total;

	private UnityEngine.Transform dest;

	public void SetData(float pStart, float pEnd, UnityEngine.Transform tranBoss)
	{
		start = pStart;
		end = pEnd;
		total = end - start;
		dest = tranBoss;
	}

	private void Update()
	{
		float heroPos = GameControl.Instance.heroAnchor.MaxPos - start;
        // Example: start 10, end 110, hero MaxPos 60 gives (60-10)/100 = 0.5; a MaxPos of 130
        // gives 1.2, which is clamped to 1.
        float heropos = heroPos / total;

		if (heropos < 0)
		{
			heropos = 0;
		}
		else if (heropos > 1)
		{
			heropos = 1;
		}

		SliderHero.value = heropos;

        // Without a boss transform, only the hero slider moves.
        if (dest == null)
		{
			return;
		}

		float bossPos = dest.position.z - start;
		float bosspos = bossPos / total;

		if (bosspos < 0)
		{
			bosspos = 0;
		}
		else if (bosspos > 1)
		{
			bosspos = 1;
		}

		SliderBoss.value = bosspos;
	}
}
