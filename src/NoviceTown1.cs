/*
 * Runs a town tutorial as a stage machine advanced from Update, while locking parts of the town UI
 * until it finishes. Start lets only one instance live: later copies destroy their own GameObject.
 * The first instance turns off leaving town, talking to the quest board and the town pointer, and
 * greys the return button, and OnDestroy restores these only for that instance. Each frame Update
 * keeps the chat window hidden and moves `step` from 0 to 5: wait for the story state to end,
 * point at a teleporter until the map index becomes 1, point at the NPC with mob ID 126 and
 * request a quest-board refresh, wait for a hero of type Unbelievable, then wait for quest 433 and
 * show the return button with a pointing hand.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 萌新镇1
/// </summary>
public class NoviceTown1 : MonoBehaviour
{
	private float cameraStart = 62;
	private float cameraEnd = 26;
	public UILabel UILabel;
	public GameObject UI;
	public Transform NoviceHand;
	/// <summary>
	/// Tutorial stage from 0 to 5; only Update changes it, one stage per frame at most.
	/// </summary>
	private int step = 0;
	/// <summary>
	/// Marker created on demand in stage 1; stage 1 makes sure it exists before advancing, and
	/// stages 2 to 4 use it without a null check.
	/// </summary>
	private Transform transAnchorPoint;
	private Transform bottomLeaveBtn;
	private GameObject CG;
	private float cameraNormalizedTime = 0f;
	private MobController lafeina;
	private MobController xien;
	private MobController kayi;

	private MobController weiluolika;
	private SkinnedMeshRenderer[] lafeinaRenders;
	private SkinnedMeshRenderer[] kayiRenders;
	private DirectionControl directControl;
	private static NoviceTown1 _Instance;

	void Start()
	{
		// A duplicate removes itself before touching any flag, so the locks below are set by the
		// first instance only.
		if (_Instance != null)
		{
			DestroyImmediate(this.gameObject);
			return;
		}
		_Instance = this;
		BattleCache.GetInstance().CanLeaveTown = false;
		BattleCache.GetInstance().CanTalkToQuestBoard = false;
		BattleCache.GetInstance().IsTownPointerActive = false;
		// The system button panel may not exist yet; Update keeps searching while bottomLeaveBtn
		// is null and greys the button once found.
		SystemButtonContent sbc = GameObject.FindObjectOfType < SystemButtonContent>();
		if (sbc != null)
		{
			bottomLeaveBtn = sbc.BtnPub.transform;
		}
		// 弑天
		var xiens = UnitContainer.Instance.GetControllerByMobID(10);
		if (xiens != null && xiens.Count > 0)
		{
			xien = xiens.FirstOrDefault();
		}
		UILabel.gameObject.SetActive(false);
		SystemButtonContent.BtnPubEnable = false;
		// 禁用回城
		if (bottomLeaveBtn != null)
		{
			bottomLeaveBtn.GetComponent<GrayPower>().IsGray = true;
		}
		NoviceHand.gameObject.SetActive(false);
		directControl = GameObject.FindObjectOfType<DirectionControl>();
	}

	void OnDestroy()
	{
		// The ownership check keeps a rejected duplicate from undoing the locks of the live
		// instance when it is destroyed.
		if (_Instance == this)
		{
			// 取消禁用
			BattleCache.GetInstance().CanLeaveTown = true;
			BattleCache.GetInstance().CanTalkToQuestBoard = true;
			BattleCache.GetInstance().IsTownPointerActive = true;
			SystemButtonContent.BtnPubEnable = true;
			_Instance = null;
		}
	}

	void Update()
	{
		if (bottomLeaveBtn == null)
		{
			SystemButtonContent sbc = GameObject.FindObjectOfType<SystemButtonContent>();
			if (sbc != null) { bottomLeaveBtn = sbc.BtnPub.transform; }
			// 禁用回城
			if (bottomLeaveBtn != null)
			{
				bottomLeaveBtn.GetComponent<GrayPower>().IsGray = true;
			}
		}
		// 禁用聊天框
		if (WindowManager.GamerChatCtx != null && WindowManager.GamerChatCtx.gameObject.activeSelf)
		{
			WindowManager.GamerChatCtx.gameObject.SetActive(false);
		}
		switch (step)
		{
			// While the game is in the story state this hides the NGUI camera and the left info
			// buttons and, for a gamer without HasCreated, greys and disables the guild button.
			// The stage advances on the first frame the state is anything else.
			case 0:
				if (GameControl.Instance.state == GameState.Story)
				{
					if (UIContainer.Instance.nguiCamera != null && UIContainer.Instance.nguiCamera.gameObject.activeSelf)
					{
						UIContainer.Instance.nguiCamera.gameObject.SetActive(false);
					}
					if (WindowManager.GamerInfoContent != null)
					{
						WindowManager.GamerInfoContent.leftBtnContent.gameObject.SetActive(false);
					}
					if (WindowManager.BottomButtonContent != null && !LocalCache.Gamer.HasCreated)
					{
						WindowManager.BottomButtonContent.BtnGuild.GetComponent<GrayPower>().IsGray = true;
						WindowManager.BottomButtonContent.BtnGuild.SetButtonEnable(false, true);
						WindowManager.BottomButtonContent.BtnGuild.GetComponent<ButtonBase>().RefreshPoint(false);
					}
				}
				if (GameControl.Instance.state != GameState.Story)
				{
					step++;
				}
				break;
			case 1:
				{
					// Index 1 is looked up on every frame of this stage, so the marker follows the
					// teleporter until the map index changes.
					var teleporter = this.GetTeleporter(1);
					if (teleporter != null)
					{
						teleporter.SetShownDirection(true);
						Vector3 uiPosition = teleporter.transform.position;
						// The marker sits 2 units above the teleporter in world space before being
						// converted to UI coordinates.
						uiPosition.y += 2.0f;
						if (transAnchorPoint == null)
						{
							transAnchorPoint = BattleUIFactory.CreateBattleUI(BattleUIEnum.AnchorPoint, Vector3.zero, string.Empty);
						}
						transAnchorPoint.position = BattleUIHelper.GetUIPosByWorld(uiPosition);
						transAnchorPoint.gameObject.SetActive(true);
					}
					// Entering map index 1 removes wall 2, sets TeleporterActive off, hides the
					// marker and advances. The marker is created here if needed so later stages
					// can use it.
					if (BattleCache.GetInstance().curMapIndex == 1)
					{
						MapFactory.RemoveWallByIndex(2);
						BattleCache.GetInstance().TeleporterActive = false;
						if (transAnchorPoint == null)
						{
							transAnchorPoint = BattleUIFactory.CreateBattleUI(BattleUIEnum.AnchorPoint, Vector3.zero, string.Empty);
						}
						this.transAnchorPoint.gameObject.SetActive(false);
						step++;
					}
					else if (BattleCache.GetInstance().curMapIndex == 2)
					{
						// 已经进入
						if (this.transAnchorPoint != null)
						{
							this.transAnchorPoint.gameObject.SetActive(false);
						}
					}
					break;
				}
			case 2:
				{
					// Searched every frame until an NPCDialogueController with mob ID 126 exists,
					// then kept for stages 3 and 4.
					if (weiluolika == null)
					{
						weiluolika = GameObject.FindObjectsOfType<NPCDialogueController>().FirstOrDefault(a => a.MobModel.mobID == 126);
					}
					if (weiluolika != null)
					{
						// During story the marker is hidden; otherwise it is placed 7 units above
						// the NPC. Stages 3 and 4 repeat the same placement.
						if (GameControl.Instance.state == GameState.Story)
						{
							this.transAnchorPoint.gameObject.SetActive(false);
						}
						else
						{
							Vector3 uiPosition = weiluolika.transform.position;
							uiPosition.y += 7;
							transAnchorPoint.position = BattleUIHelper.GetUIPosByWorld(uiPosition);
							transAnchorPoint.gameObject.SetActive(true);
						}

						// The refresh request goes out only on the frame the NPC is found, since
						// the stage advances right after. It carries the gamer ID and "8" as
						// strings plus the serialized passport.
						List<string> extraData2 = new List<string>();
						extraData2.Add(LocalCache.Gamer.GamerID.ToString());
						extraData2.Add("8");
						List<byte[]> extraDatas2 = new List<byte[]>();
						extraDatas2.Add(SerializationHelper.Serialize<object>(LocalCache.Gamer.Passport));
						ClientHelper.SendRequestData((int)ServiceType.QuestBoardRefreshRequest, extraData2, extraDatas2);
						step++;
					}
					// These two flags are set on every frame of this stage, even before the NPC
					// has been found.
					BattleCache.GetInstance().CanTalkToQuestBoard = true;
					BattleCache.GetInstance().IsTownPointerActive = true;
					break;
				}
			case 3:
				{
					if (weiluolika != null)
					{
						if (GameControl.Instance.state == GameState.Story)
						{
							this.transAnchorPoint.gameObject.SetActive(false);
						}
						else
						{
							Vector3 uiPosition = weiluolika.transform.position;
							uiPosition.y += 7;
							transAnchorPoint.position = BattleUIHelper.GetUIPosByWorld(uiPosition);
							transAnchorPoint.gameObject.SetActive(true);
						}
					}
					// The stage ends once the gamer owns a hero of type Unbelievable.
					if (HeroHelper.GetHero(LocalCache.Gamer, (int)HeroType.Unbelievable) != null)
					{
						step++;
					}
					break;
				}
			case 4:
				{
					if (weiluolika != null)
					{
						if (GameControl.Instance.state == GameState.Story)
						{
							this.transAnchorPoint.gameObject.SetActive(false);
						}
						else
						{
							Vector3 uiPosition = weiluolika.transform.position;
							uiPosition.y += 7;
							transAnchorPoint.position = BattleUIHelper.GetUIPosByWorld(uiPosition);
							transAnchorPoint.gameObject.SetActive(true);
						}
						// After the marker is positioned above, a gamer with HasCreated gets it
						// hidden again in the same frame.
						if (LocalCache.Gamer.HasCreated)
						{
							this.transAnchorPoint.gameObject.SetActive(false);
						}
					}
					// Quest 433 counts as soon as it is held or already rewarded. It unlocks the
					// pointer and the return button, hides the marker, moves the hand, hides the
					// minimap exit anchor and sets NeedUpdateGuid.
					if (QuestHelper.HasQuest(433) || QuestHelper.HasRewardedQuest(433))
					{
						step++;
						BattleCache.GetInstance().IsTownPointerActive = true;
						SystemButtonContent.BtnPubEnable = true;
						transAnchorPoint.gameObject.SetActive(false);
						// 显示回城
						if (bottomLeaveBtn != null)
						{
							bottomLeaveBtn.GetComponent<GrayPower>().IsGray = false;
							// The hand is placed on the return button and parented to it so that
							// it moves with the button.
							NoviceHand.gameObject.SetActive(true);
							NoviceHand.position = bottomLeaveBtn.position;
							if (NoviceHand.transform.parent != bottomLeaveBtn)
							{
								NoviceHand.transform.parent = bottomLeaveBtn;
							}
						}
						// 禁用小地图传送点
						if (directControl != null)
						{
							directControl.TransAnchorExitEnable = false;
							if (directControl.tranAnchorExit != null)
							{
								directControl.tranAnchorExit.gameObject.SetActive(false);
							}
						}
						BattleCache.GetInstance().NeedUpdateGuid = true;
					}
				}
				break;
			case 5:
				{
					// 完成
					break;
				}
		}
	}

	/// <summary>
	/// Returns the first teleporter listed under `index` whose MapIndex equals the current map
	/// index. It returns null when the dictionary, the key or a match is missing.
	/// </summary>
	TeleporterClickController GetTeleporter(int index)
	{
		if (BattleCache.GetInstance().DicMapIndexToTeleporterFrom != null && BattleCache.GetInstance().DicMapIndexToTeleporterFrom.ContainsKey(index))
		{
			TeleporterClickController tcc = null;
			var list = BattleCache.GetInstance().DicMapIndexToTeleporterFrom[index];
			int count = list.Count;
			for (int i = 0; i < count; i++)
			{
				if (list[i].MapIndex == BattleCache.GetInstance().curMapIndex)
				{
					return list[i];
				}
				else if (tcc != null)
				{
					return tcc;
				}
			}
			return tcc;
		}
		return null;
	}
}
