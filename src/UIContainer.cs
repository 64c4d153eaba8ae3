/*
 * Holds the scene references that battle UI code needs, shared through one static instance. Init
 * finds each object by tag or by a path under BattleUIRoot and caches the object, its transform or
 * a component. Dispose clears part of these references. Init needs the battle UI loaded and
 * active, because GameObject.Find and FindGameObjectWithTag only see active objects. If an object
 * is missing, the chained GetComponent or transform call on the null result throws.
 */
using System;
using UnityEngine;
using Destiny.Game;

public class UIContainer
{

    /// <summary>
    /// Created when the type initialises; the private constructor keeps it the only instance.
    /// </summary>
    public static UIContainer Instance = new UIContainer();

    private UIContainer()
    {
    }
    /// <summary>
    /// 赋值hp滑动条容器父节点
    /// </summary>
    public GameObject hpSliderPanel;

    /// <summary>
    /// 赋值UICamera
    /// </summary>
    public Camera uiCamera;

    /// <summary>
    /// 赋值NGUICamera
    /// </summary>
    public Camera nguiCamera;

    /// <summary>
    /// 赋值HUD喷字容器
    /// </summary>
    public GameObject HUDTextPanel;

    /// <summary>
    /// 赋值战斗UI根节点
    /// </summary>
    public GameObject UIRoot;

    /// <summary>
    /// 赋值StoryHide节点
    /// </summary>
    public BattleUIShow StoryHide;

    /// <summary>
    /// 赋值宠物显示容器
    /// </summary>
    public GameObject PetPosition;

    /// <summary>
    /// 天命节点
    /// </summary>
    public GameObject DestinyPosition;

    /// <summary>
    /// 敌人天命节点
    /// </summary>
    public GameObject EnemyDestinyPosition;

    /// <summary>
    /// 怪物名字容器
    /// </summary>
    public GameObject MobName;

    /// <summary>
    /// 上方UI容器
    /// </summary>
    public Transform TopUIContainer;

    /// <summary>
    /// 下方UI容器
    /// </summary>
    public Transform BottomUIContainer;


    public BattleStatisticMain StatisticMain;

    /// <summary>
    /// Hud条按钮
    /// </summary>
    public Transform TransUIReward;

    /// <summary>
    /// Hud条按钮
    /// </summary>
    public Transform TransUIPause;
    public Transform TransInfoContainer;

    /// <summary>
    /// 气泡容器
    /// </summary>
    public Transform UIBubbleContainer;

    /// <summary>
    /// 任务表
    /// </summary>
    public GameObject UIQuestTable;

    /// <summary>
    /// 任务容器
    /// </summary>
    public Transform UIQuestContainer;

    /// <summary>
    /// 任务深色背景板
    /// </summary>
    public Transform UIQuestBG;

    //是否初始化完成
    bool inited;

    /// <summary>
    /// UI对话紫色天命容器 自己用
    /// </summary>
    public Transform DestinyUseEnemy;

    /// <summary>
    /// UI对话紫色天命容器 敌人用
    /// </summary>
    public Transform DestinyUseFriend;

    public SkillStuntControl StuntControl;

    /// <summary>
    /// 自动战斗按钮
    /// </summary>
    public Transform AutoBtn;

    /// <summary>
    /// 队员红色容器
    /// </summary>
    public UIGrid TeamContainer;

    /// <summary>
    /// 对话气泡容器
    /// </summary>
    public Transform TransTalkPanelUI;

    /// <summary>
    /// 神技天命
    /// </summary>
    public Transform TransGodSkill;

	public DialogueContinueController DialogueContinue;

    public GameObject NGUIRoot;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Lookups run in order, so if one fails partway, the fields before it are assigned and the
        // rest keep their earlier values.
        inited = true;
        hpSliderPanel = GameObject.FindGameObjectWithTag("HPUIPanel");
        uiCamera = GameObject.Find("BattleUIRoot/UICamera").GetComponent<Camera>();
        HUDTextPanel = GameObject.FindGameObjectWithTag("HUDTextPanel");

        this.UIRoot = GameObject.Find("BattleUIRoot");

        // The tagged object has to carry a BattleUIShow component, or StoryHide ends up without
        // one.
        StoryHide = GameObject.FindGameObjectWithTag("StoryHideUI").GetComponent<BattleUIShow>();
        PetPosition = GameObject.Find("BattleUIRoot/PetPosition");
        DestinyPosition = GameObject.Find("BattleUIRoot/DestinyPosition");
        EnemyDestinyPosition = GameObject.Find("BattleUIRoot/EnemyDestinyPosition");
        MobName = GameObject.Find("BattleUIRoot/MobName");

        // Each path names the full hierarchy from BattleUIRoot, so renaming or moving that node in
        // the scene breaks the matching line.
        StatisticMain = GameObject.Find("BattleUIRoot/BattleDataContent").GetComponent<BattleStatisticMain>();
        TransUIReward = GameObject.Find("BattleUIRoot/StoryHide/Top/TableRight/Btn_Reward").transform;
        TransUIPause = GameObject.Find("BattleUIRoot/StoryHide/Top/TableRight/Btn_Pause").transform;
        TransInfoContainer = GameObject.Find("BattleUIRoot/BattleInfoContainer").transform;
        this.UIBubbleContainer = GameObject.Find("BattleUIRoot/BubblePanel").transform;
        UIQuestTable = GameObject.Find("BattleUIRoot/StoryHide/Top/Type");
        UIQuestContainer = GameObject.Find("BattleUIRoot/StoryHide/Top/Type").transform;
        UIQuestBG = GameObject.Find("BattleUIRoot/StoryHide/Top/Type/Background").transform;
        // The quest background is hidden each time Init runs.
        this.UIQuestBG.gameObject.SetActive(false);
        this.DestinyUseEnemy = GameObject.Find("BattleUIRoot/StoryHide/Center/Skill_Enemy").transform;
        DestinyUseFriend = GameObject.Find("BattleUIRoot/StoryHide/Center/Skill_Self").transform;
        AutoBtn = GameObject.Find("BattleUIRoot/StoryHide/Bottom/BtnAuto").transform;
        TeamContainer = GameObject.Find("BattleUIRoot/StoryHide/Bottom/TeammateList").GetComponent<UIGrid>();
        TopUIContainer = GameObject.Find("BattleUIRoot/StoryHide/Bottom").transform;  
        BottomUIContainer = GameObject.Find("BattleUIRoot/StoryHide/Top").transform;
        TransGodSkill = GameObject.Find("BattleUIRoot/StoryHide/Bottom/GodSkill").transform;
        DialogueContinue = GameObject.Find("BattleUIRoot/DailogueContinuePanel").GetComponent<DialogueContinueController>();

        StuntControl = GameObject.Find("BattleUIRoot/HeroStunt").GetComponent<SkillStuntControl>();

    }

    /// <summary>
    /// 清理资料,关闭战斗时会用
    /// </summary>
    public void Dispose()
    {
        // Only these fields are cleared. The others keep their last references until the next Init
        // assigns them again.
        inited = false;
        hpSliderPanel = null;
        uiCamera = null;
        HUDTextPanel = null;
        this.UIRoot = null;
        StoryHide = null;
        PetPosition = null;
        MobName = null;
    }
}
