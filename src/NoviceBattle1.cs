/*
 * Drives a tutorial battle step. Every frame it hides the pause and auto buttons. Depending on
 * step, it either holds the hero's rage at zero until the hero has moved forward and the story has
 * progressed, or fills rage until it is full. Either ending broadcasts NoviceEvent and destroys
 * this object.
 */
using Destiny.Game;
using UnityEngine;

public class NoviceBattle1 : MonoBehaviour
{
	public int step = 0;
	private bool sendedLog = false;
	public GameObject heroRage1;
	public GameObject autoButton;
	public GameObject pauseButton;
	private MobController mob;
	public Camera uiCamera;

	// Use this for initialization
    void Start()
	{
		heroRage1 = GameObject.Find("BattleUIRoot/StoryHide/Bottom/Heros/HeroRage1");
		autoButton = GameObject.Find("BattleUIRoot/StoryHide/Bottom/BtnAuto");
		pauseButton = GameObject.Find("BattleUIRoot/StoryHide/Top/Btn_Pause");
		// The first hero controller is taken as the tutorial hero.
		mob = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero)[0] as MobController;
		uiCamera = GameObject.FindObjectOfType<UICamera>().GetComponent<Camera>();
	}

	// Update is called once per frame
	void Update()
	{
		// Lookups are retried each frame until the objects are found, and the step logic waits for
		// the rage and auto buttons.
		if (heroRage1 == null)
		{
			heroRage1 = GameObject.Find("BattleUIRoot/StoryHide/Bottom/Heros/HeroRage1");
		}
		if (autoButton == null)
		{
			autoButton = GameObject.Find("BattleUIRoot/StoryHide/Bottom/BtnAuto");
		}
		if (pauseButton == null)
		{
			pauseButton = GameObject.Find("BattleUIRoot/StoryHide/Top/Btn_Pause");
		}
		else
		{
			if (pauseButton.activeSelf)
			{
				pauseButton.SetActive(false);
			}
		}
		if (heroRage1 == null || autoButton == null)
		{
			return;
		}

		if (autoButton.activeSelf)
		{
			autoButton.SetActive(false);
		}

		switch (step)
		{
			case 0:
				if (heroRage1.activeSelf)
				{
					heroRage1.SetActive(false);
				}
				if (mob.MobModel.GetAttribute(AttributeType.Rage) > 0)
				{
					MobAttributeHelper.SetAttributeValue(mob.MobModel, AttributeType.Rage, 0);
				}
				StoryControl story = StoryManager.Instance.GetMainStoryList();
				// This step ends once the hero is past z 30, the main story has reached index 19
				// and the game is not in story state.
				if (mob.transform.position.z > 30 && story.curIndex >= 19 && GameControl.Instance.state != GameState.Story)
				{
					ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
					Destroy(this.gameObject);
				}
				break;
			case 3:
				// Rage rises by 20 each frame until it reaches 1000.
				mob.MobModel.AddRage(20, mob);
				if (!heroRage1.activeSelf)
				{
					heroRage1.SetActive(true);
				}
				if (MobAttributeHelper.GetAttributeValue(mob.MobModel, AttributeType.Rage, 0) >= 1000)
				{
					ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
					Destroy(this.gameObject);
				}
				break;
		}
	}
}
