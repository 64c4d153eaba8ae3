/*
 * Shows and hides the battle HUD. Update slides the bottom panel between startBottom and zero,
 * driven by state: 1 slides in, 2 slides out, and 0 is idle. The Animator's IsShow bool is toggled
 * at the same time. Update also re-enables TranTop during the first 3 s of showing. When destiny
 * stones are unusable or forbidden, it waits 1 s and then sets StoneInfo and enables AnimDisable.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class BattleUIShow : MonoBehaviour
{
	public Transform TranBottom;
	public Transform TranTop;

	public Animator AnimDisable;
	public UILabel StoneInfo;

	private const float moveTime = 0.3f;
	private Animator animator;

	private bool isShow;
	private Vector3 dir;
	private float speed;
	private Vector3 startBottom = new Vector3(0f, -348.55f, 0);
	private Vector3 endBottom = Vector3.zero;
	private int state;
	private float topTime;

	private float arenaTime;

	void Awake()
	{
		animator = GetComponent<Animator>();
		isShow = true;
		state = 0;
		// The speed covers the full slide in moveTime: 348.55 / 0.3 ≈ 1161.8 units per second.
		speed = Vector3.Distance(startBottom, endBottom) / moveTime;
		topTime = 0;
	}

	public void ShowUI()
	{
		// Town battles and no-battle mode never show the HUD.
		if (BattleCache.GetInstance().BattleInfo.Type == BattleType.Town
			|| BattleCache.GetInstance().isNoBattleMode)
		{
			return;
		}

		if (!isShow)
		{
			ShowImmediately();
			animator.SetBool("IsShow", true);
			state = 1;
			// Direction is taken from the current position, so a show that interrupts a hide
			// continues from where the panel is.
			dir = (endBottom - TranBottom.localPosition).normalized;
		}
	}

	public void HideUI()
	{
		if (isShow)
		{
			animator.SetBool("IsShow", false);
			state = 2;
			dir = (startBottom - TranBottom.localPosition).normalized;
			isShow = false;
		}
	}

	/// <summary>
	/// Ignored if ShowUI ran again after HideUI.
	/// </summary>
	void HideFinish()
	{
		if (isShow)
		{
			return;
		}

		gameObject.SetActive(false);
	}

	public void ShowImmediately()
	{
		gameObject.SetActive(true);
		isShow = true;
		// Turning TranTop off and on re-runs its children's OnDisable/OnEnable handlers.
		TranTop.gameObject.SetActive(false);
		TranTop.gameObject.SetActive(true);
	}

	/// <summary>
	/// Unlike HideUI, this runs even when already hidden, and it still slides out through state 2
	/// rather than jumping.
	/// </summary>
	public void HideImmediately()
	{
		animator.SetBool("IsShow", false);
		isShow = false;
		state = 2;
		dir = (startBottom - TranBottom.localPosition).normalized;
	}

	private void Update()
	{
		// topTime is never reset after Awake, so this refresh happens only in the first 3 s of
		// shown time over the object's life.
		if (isShow && topTime < 3)
		{
			topTime += Time.deltaTime;
			TranTop.gameObject.SetActive(false);
			TranTop.gameObject.SetActive(true);
		}

		switch (state)
		{
			case 1:
				{
					Vector3 move = dir * speed * Time.deltaTime;

					// Snaps to the end when the remaining distance is smaller than this frame's
					// step; for example, y = -5 with a step of 19 lands on 0.
					if (endBottom.y - TranBottom.localPosition.y < move.y)
					{
						TranBottom.localPosition = endBottom;
						state = 0;

						if (TranBottom.gameObject.activeSelf)
						{
							TranBottom.gameObject.SetActive(false);
							TranBottom.gameObject.SetActive(true);
						}

						TranTop.gameObject.SetActive(false);
						TranTop.gameObject.SetActive(true);
					}
					else
					{
						TranBottom.localPosition += move;
					}
				}
				break;
			case 2:
				{
					Vector3 move = dir * speed * Time.deltaTime;

					// Both sides are negative while hiding: a remaining -5 against a step of -19
					// means the panel would overshoot, so it snaps and the whole HUD is
					// deactivated.
					if (startBottom.y - TranBottom.localPosition.y > move.y)
					{
						TranBottom.localPosition = startBottom;
						state = 0;
						gameObject.SetActive(false);
					}
					else
					{
						TranBottom.localPosition += move;
					}
				}
				break;
		}

		// Once AnimDisable is enabled, this block stops running, so the message is set once;
		// arenaTime never resets.
		if (!AnimDisable.enabled && !BattleCache.GetInstance().BlackScreen && GameControl.Instance.state != GameState.Story)
		{
			if (!BattleCache.GetInstance().CanUseDestiny || BattleCache.GetInstance().BattleInfo.Var.ForbidStone)
			{
				arenaTime += Time.deltaTime;

				if (arenaTime >= 1f)
				{
					if (BattleCache.GetInstance().BattleInfo.Type == BattleType.Arena)
					{
						StoneInfo.text = TranslationHelper.Translate("Arena") + TextLocation.GetText("T0065");
					}
                    else if (BattleCache.GetInstance().BattleInfo.Type == BattleType.GuildPoint)
                    {
                        StoneInfo.text = TranslationHelper.Translate("Msg_GHZ") + TextLocation.GetText("T0065");
                    }
					else
					{
						StoneInfo.text = TextLocation.GetText("T0065");
					}

					AnimDisable.enabled = true;
				}
			}
		}
	}
}
