/// <summary>
/// Holds tag names as string constants so code refers to each tag through one shared spelling. For
/// a lookup by tag to find anything, a value has to match a tag defined in the project exactly.
/// Several names differ from their values; for example, SOUND is SoundManager and BLUR_CAMERA is
/// BlurCamera.
/// </summary>
public class Tag
{
    //Camera
    public const string MAIN_CAMERA = "MainCamera";

    public const string Player = "Player";
    public const string HUDText = "HUDText";
    public const string Enemy = "Enemy";
    public const string HPUIPanel = "HPUIPanel";
    public const string HUDTextPanel = "HUDTextPanel";
    public const string UICamera = "UICamera";
    public const string UI = "UI";

    public const string Tip = "Tip";
    public const string Wall = "Wall";
    public const string ESC_CHECKER = "EscChecker";
    public const string MESSAGE_PANEL = "MessagePanel";
    public const string MapPath = "MapPath";
    /// <summary>
    /// The three window tags drop WINDOW from their values: Hero, Package and Quest.
    /// </summary>
    public const string HERO_WINDOW = "Hero";
    public const string PACKAGE_WINDOW = "Package";
    public const string QUEST_WINDOW = "Quest";
    public const string StoryHideUI="StoryHideUI";
    public const string WORLDMAP = "Worldmap";
    public const string MAP_UNIT = "MapUnit";
    public const string TransformTag="TransformTag";
    public const string GamerInfoContent = "GamerInfoContent";
    public const string SystemButtonContent = "SystemButtonContent";

    public const string BATTLE_RULE = "BattleRule";

    //模糊Camera
    public const string BLUR_CAMERA = "BlurCamera";

    //音效管理
    public const string SOUND = "SoundManager";

    public const string UIROOT = "UIRoot";

    public const string BUBBLE = "Bubble";

    //主界面英雄Tran
    public const string PackagePos = "PackagePos";

    public const string BGTexture = "BGTexture";

    //抽卡
    public const string LOTTERY_CAMERA = "LotteryCamera";
}
