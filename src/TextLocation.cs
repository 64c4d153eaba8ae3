/*
 * Maps short text codes such as T0001 to display strings. The whole table is built lazily on the
 * first GetText call, and that call and every later one are answered from the same static
 * dictionary. Each entry is the output of TranslationHelper.Translate for a message key, sometimes
 * joined with literal text, colour tags and {0} or {1} placeholders that GetText returns unfilled.
 * Because inited is never cleared within this class, the translations are taken once and later
 * calls keep returning them unchanged.
 */
using System.Collections.Generic;
using Destiny.Framework;

public class TextLocation
{
    private static Dictionary<string, string> dicCodeText;
    /// <summary>
    /// Set to true before Init runs, so building the table is attempted only on the first GetText
    /// call. Nothing in this class sets it back to false.
    /// </summary>
    private static bool inited;

    public static string GetText(string code)
    {
        if (!inited)
        {
            inited = true;
            Init();
        }

        // CollectionHelper.Get receives string.Empty as its fallback, which is the value meant for
        // a code with no entry, for example a misspelt one.
        return CollectionHelper.Get(dicCodeText, code, string.Empty);
    }

    //initialize all the text...
    private static void Init()
    {
        // An existing dictionary is cleared rather than replaced. A repeated Init would otherwise
        // hit duplicate keys, because Dictionary.Add throws on a key it already holds.
        if (null == dicCodeText)
        {
            dicCodeText = new Dictionary<string, string>();
        }
        else
        {
            dicCodeText.Clear();
        }

        // The entries come from TranslationHelper.Translate, so their language is whatever that
        // helper returns at the moment Init runs.
        CreateSimpleChinese();
    }

    private static void CreateSimpleChinese()
    {
        // Every code must be unique, since a repeated key makes Add throw and stops the remaining
        // entries from being added.
        dicCodeText.Add("T0001", TranslationHelper.Translate("Msg_TS"));
        dicCodeText.Add("T0002", TranslationHelper.Translate("Msg_SFQDLKYX"));
        dicCodeText.Add("T0003", TranslationHelper.Translate("Msg_HSYGNS"));
        dicCodeText.Add("T0004", TranslationHelper.Translate("Msg_XL"));
        dicCodeText.Add("T0005", TranslationHelper.Translate("Msg_XSRW"));
        dicCodeText.Add("T0006", TranslationHelper.Translate("Msg_NHxWMXCJMXLTx"));
        // Composite entries wrap placeholders in translated fragments. T0007 becomes fragment,
        // {0}, fragment, {1}, fragment, so formatting it with two arguments fills the slots in
        // that order.
        dicCodeText.Add("T0007", TranslationHelper.Translate("Msg_XY") + "{0}" + TranslationHelper.Translate("Msg_WZYW") + "{1}" + TranslationHelper.Translate("Msg_DYX"));
        // T0008 is only the placeholder, so formatting it with one value gives back that value as
        // text.
        dicCodeText.Add("T0008", "{0}");
        dicCodeText.Add("T0009", TranslationHelper.Translate("Msg_XYDJ") + "{0}");
        dicCodeText.Add("T0010", TranslationHelper.Translate("Msg_JGYJKQ"));
        dicCodeText.Add("T0011", TranslationHelper.Translate("Msg_MJ"));
        dicCodeText.Add("T0012", TranslationHelper.Translate("Msg_QRTCMx"));
        dicCodeText.Add("T0013", TranslationHelper.Translate("Msg_XY") + "{0}" + TranslationHelper.Translate("Msg_WJY") + "{1}" + TranslationHelper.Translate("Msg_TXDYX"));

        dicCodeText.Add("T0014", TranslationHelper.Translate("Msg_ZZZDZ"));
        dicCodeText.Add("T0015", TranslationHelper.Translate("Msg_YXDSWLxBNLKAQW"));
        // The full-width comma is a literal and is not translated, so it stays the same whatever
        // Translate returns.
        dicCodeText.Add("T0016", TranslationHelper.Translate("Msg_FHSBZxYY") + "{0}" + TranslationHelper.Translate("Msg_G") + "，" + TranslationHelper.Translate("Msg_XY") + "{1}" + TranslationHelper.Translate("Msg_G"));
        dicCodeText.Add("T0017", TranslationHelper.Translate("Msg_QxZXYFHDWJ"));
        dicCodeText.Add("T0018", TranslationHelper.Translate("Msg_QD"));
        dicCodeText.Add("T0019", TranslationHelper.Translate("Msg_SJJSxLQJLBLKMJ"));
        dicCodeText.Add("T0020", TranslationHelper.Translate("Msg_BNYYZYW") + "{0}" + TranslationHelper.Translate("Msg_DYX"));

        dicCodeText.Add("T0021", TranslationHelper.Translate("Msg_ZBSF") + " ");
        // The bracketed hex values open NGUI-style colour spans and [-] closes them. The +5 is
        // fixed text, not filled from an argument.
        dicCodeText.Add("T0022", "[ffc001]" + TranslationHelper.Translate("Msg_DCJJ") + "：{0}[-] " + TranslationHelper.Translate("Msg_DJ") + "{1}[8aff00] +5(" + TranslationHelper.Translate("Msg_TSJC") + ")[-]");
        dicCodeText.Add("T0023", "[ffc001]" + TranslationHelper.Translate("Msg_TSJC") + "：{0}[-] " + TranslationHelper.Translate("Msg_DJ") + "{1}");
        dicCodeText.Add("T0024", TranslationHelper.Translate("Msg_ZZSF") + " ");
        dicCodeText.Add("T0025", TranslationHelper.Translate("Msg_DZYSW"));
        dicCodeText.Add("T0026", TranslationHelper.Translate("Msg_MYYS"));

        dicCodeText.Add("T0027", TranslationHelper.Translate("Msg_MIJINGREVIVECONFIRM"));
        dicCodeText.Add("T0028", TranslationHelper.Translate("Msg_MIJINGREVIVETITLE"));
        dicCodeText.Add("T0029", TranslationHelper.Translate("Msg_MIJINGENTEREXHAUSTED"));
        dicCodeText.Add("T0030", TranslationHelper.Translate("Msg_MIJINGREVIVENONEED"));

        dicCodeText.Add("T0031", TranslationHelper.Translate("Msg_INTERRUPT"));
        dicCodeText.Add("T0032", TranslationHelper.Translate("Msg_RECORDNOAUTO"));

        dicCodeText.Add("T0033", TranslationHelper.Translate("Msg_PVPNOSPEEDUP"));

        dicCodeText.Add("T0034", TranslationHelper.Translate("Msg_SHOWDETAIL"));
        dicCodeText.Add("T0035", TranslationHelper.Translate("Msg_ADDFRIEND"));
        dicCodeText.Add("T0036", TranslationHelper.Translate("Msg_HADAPPLY"));
        dicCodeText.Add("T0037", TranslationHelper.Translate("Msg_ISFRIEND"));

        dicCodeText.Add("T0038", TranslationHelper.Translate("Msg_WLZTJC"));
        dicCodeText.Add("T0039", TranslationHelper.Translate("Msg_M"));
        dicCodeText.Add("T0040", TranslationHelper.Translate("Msg_TCPK"));
        // T0041 uses the same message key as T0012, so both codes return identical text.
        dicCodeText.Add("T0041", TranslationHelper.Translate("Msg_QRTCMx"));
        // T0042, T0074 and T0075 pass keys without the Msg_ prefix, and Translate receives them as
        // written.
        dicCodeText.Add("T0042", TranslationHelper.Translate("RankingGame"));

        dicCodeText.Add("T0043", TranslationHelper.Translate("Msg_ZDRZ"));
        dicCodeText.Add("T0044", TranslationHelper.Translate("Msg_VS"));
        dicCodeText.Add("T0045", TranslationHelper.Translate("Msg_HDZYZL"));
        dicCodeText.Add("T0046", TranslationHelper.Translate("Msg_HDZYSJ"));
        dicCodeText.Add("T0047", TranslationHelper.Translate("Msg_CGDD"));
        dicCodeText.Add("T0048", TranslationHelper.Translate("Msg_CGQS"));
        dicCodeText.Add("T0049", TranslationHelper.Translate("Msg_RZXQ"));
        dicCodeText.Add("T0050", TranslationHelper.Translate("Msg_SCSH"));
        dicCodeText.Add("T0051", TranslationHelper.Translate("Msg_CSSH"));
        dicCodeText.Add("T0052", TranslationHelper.Translate("Msg_HDZL"));
        dicCodeText.Add("T0053", TranslationHelper.Translate("Msg_JYZL_Battle"));
        dicCodeText.Add("T0054", TranslationHelper.Translate("Msg_JSZ"));
        dicCodeText.Add("T0055", TranslationHelper.Translate("Msg_PTGJ"));
        dicCodeText.Add("T0056", TranslationHelper.Translate("Msg_ZL_Battle"));
        dicCodeText.Add("T0057", TranslationHelper.Translate("Msg_ZY_Battle"));
        dicCodeText.Add("T0058", TranslationHelper.Translate("Msg_KZ_Battle"));
        dicCodeText.Add("T0059", TranslationHelper.Translate("Msg_QDWMQQYB"));

        dicCodeText.Add("T0060", TranslationHelper.Translate("Msg_Trigger"));
        dicCodeText.Add("T0061", TranslationHelper.Translate("Msg_LT"));
        dicCodeText.Add("T0062", TranslationHelper.Translate("Msg_TimeAlert30"));
        dicCodeText.Add("T0063", TranslationHelper.Translate("Msg_TimeAlert10"));
        dicCodeText.Add("T0064", TranslationHelper.Translate("Msg_RankingVL"));
        dicCodeText.Add("T0065", TranslationHelper.Translate("Msg_ForbidStone"));
        dicCodeText.Add("T0066", TranslationHelper.Translate("Msg_ZCSH"));
        dicCodeText.Add("T0067", TranslationHelper.Translate("Msg_Heal"));
        dicCodeText.Add("T0068", TranslationHelper.Translate("Msg_TriggerTimes"));
        dicCodeText.Add("T0069", TranslationHelper.Translate("Msg_DamagePoint"));
        dicCodeText.Add("T0070", TranslationHelper.Translate("Msg_HealPoint"));
        dicCodeText.Add("T0071", TranslationHelper.Translate("Msg_Times"));
        dicCodeText.Add("T0072", TranslationHelper.Translate("Msg_FXZDLX"));
        dicCodeText.Add("T0073", TranslationHelper.Translate("Msg_SFJBCZDLXFXDGHLTPD")); 
        dicCodeText.Add("T0074", TranslationHelper.Translate("UseGroup"));
        dicCodeText.Add("T0075", TranslationHelper.Translate("Lv."));
        // T0076 is the highest code. A new entry needs a code not used above, or Add throws.
        dicCodeText.Add("T0076", TranslationHelper.Translate("Msg_WJHZHXG"));
    }
}
