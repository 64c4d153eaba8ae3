/// <summary>
/// Gives integer sound identifiers as named constants, grouped under regions such as CommonWindow,
/// DetailWithBtn and PageTabControl. Each constant's value equals the number in its name, so
/// SOUND_99 is 99. The numbers are not contiguous, and the class has no state or methods.
/// </summary>
public class Sound
{
    #region  AlbumAlert

    /// <summary>
    /// Because the value is repeated in the name, renumbering a sound means renaming the constant
    /// too, or the name and the value will disagree.
    /// </summary>
    public const int SOUND_50 = 50;

    public const int SOUND_54 = 54;

    public const int SOUND_59 = 59;

    public const int SOUND_73 = 73;

    public const int SOUND_75 = 75;
    #endregion

    ///////////////////////////////////////////
    #region CommonWindow

    /// <summary>
    /// 提示
    /// </summary>
    public const int SOUND_76 = 76;

    public const int SOUND_87 = 87;

    /// <summary>
    /// 上拉框关闭
    /// </summary>
    public const int SOUND_88 = 88;

    public const int SOUND_90 = 90;

    /// <summary>
    /// 页签
    /// </summary>
    public const int SOUND_91 = 91;

    /// <summary>
    /// 2级页签
    /// </summary>
    public const int SOUND_92 = 92;

    /// <summary>
    /// No constant in this region carries 89, 93 or 96.
    /// </summary>
    public const int SOUND_94 = 94;

    public const int SOUND_95 = 95;

    /// <summary>
    /// 窗口打开
    /// </summary>
    public const int SOUND_97 = 97;

    /// <summary>
    /// 窗口关闭
    /// </summary>
    public const int SOUND_98 = 98;

    /// <summary>
    /// 确认
    /// </summary>
    public const int SOUND_99 = 99;

    /// <summary>
    /// 取消
    /// </summary>
    public const int SOUND_100 = 100;

    /// <summary>
    /// The run from 101 to 107 skips 104.
    /// </summary>
    public const int SOUND_101 = 101;

    public const int SOUND_102 = 102;

    public const int SOUND_103 = 103;

    public const int SOUND_105 = 105;

    public const int SOUND_106 = 106;

    public const int SOUND_107 = 107;
    #endregion

    ///////////////////////////////////////////////
    #region DetailWithBtn

    public const int SOUND_113 = 113;

    public const int SOUND_114 = 114;

    public const int SOUND_115 = 115;
    #endregion

    ///////////////////////////////////////////////
    #region DetailWithButtonsNoIcon

    public const int SOUND_116 = 116;
    #endregion

    ///////////////////////////////////////////////
    #region DetailWithButtonV2

    public const int SOUND_117 = 117;

    /// <summary>
    /// Ids 122 and 123 are skipped before the PageTabControl entries resume at 124.
    /// </summary>
    public const int SOUND_118 = 118;

    public const int SOUND_119 = 119;

    public const int SOUND_120 = 120;

    public const int SOUND_121 = 121;
    #endregion

    ///////////////////////////////////////////////
    #region PageTabControl

    /// <summary>
    /// 页签1
    /// </summary>
    public const int SOUND_124 = 124;

    /// <summary>
    /// 页签2
    /// </summary>
    public const int SOUND_125 = 125;

    /// <summary>
    /// 页签3
    /// </summary>
    public const int SOUND_126 = 126;

    /// <summary>
    /// 页签4
    /// </summary>
    public const int SOUND_127 = 127;
    #endregion
}
