/*
 * Runs a timed bar as a state machine: 0 idle, 1 filling, 2 fading. SetData sets the teleporter
 * flag and starts filling, Update fills over needTime seconds, then clears the flag and fires
 * OnTimeOut, and finally fades the sprite alpha and destroys the object.
 */
using Destiny.Game;
using UnityEngine;

public class MapProgressBar : MonoBehaviour
{
	public GameObject[] Go;
	public UILabel LblText;
	public UISlider slider;
    public UISprite uisprite;
	public DelegateTimeOut OnTimeOut;
	private float time;
	private float curTime;
	private int state;

	private void Awake()
	{
		if (slider == null)
		{
			slider = GetComponent<UISlider>();
		}
        if (uisprite == null)
        {
            uisprite = GetComponent<UISprite>();
        }
        state = 0;
	}

	public void SetData(string text, float needTime, int index=-1)
	{
		BattleCache.GetInstance().EnterringTeleporter = true;
		slider.value = 0;
	    uisprite.alpha = 1;
		time = needTime;
		curTime = 0;
		state = 1;

		LblText.text = text;

		// Only the object at index is shown and all others are hidden; the default -1 hides every
		// one.
		if (Go.Length>0)
		{
			for (int i = 0, len = Go.Length; i < len; i++)
			{
				if (i == index)
				{
					if (!Go[i].activeSelf)
						Go[i].SetActive(true);
				}
				else
				{
					if (Go[i].activeSelf)
						Go[i].SetActive(false);
				}
			}
		}

	}

	public void Cancel()
	{
        // Goes straight to the fade-out, so OnTimeOut does not fire.
        state = 2;
	}

	private void Update()
	{
		switch (state)
		{
			case 1:
				curTime += Time.deltaTime;
				slider.value = curTime / time;
				if (curTime >= time)
				{
				    slider.value = 1;
					state = 2;
					BattleCache.GetInstance().EnterringTeleporter = false;
				    if (OnTimeOut != null)
				    {
				        OnTimeOut();
				    }
				}
					break;
			case 2:
                // Alpha falls by one per second of deltaTime, so from the alpha of 1 set in
                // SetData the fade takes about a second.
                uisprite.alpha -= Time.deltaTime;
                if(uisprite.alpha <= 0)
				{
				    state = 0;
					Destroy(gameObject);
				}
				break;
		}
	}

	public delegate void DelegateTimeOut();
}
