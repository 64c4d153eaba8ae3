// Stand-in for NGUI's UILabel, UIFont and NGUIText: a text widget, its font and the text helpers, measured with a plain fixed metric.
using System.Text;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
    public enum Crispness { Never, OnDesktop, Always }
    public enum Modifier { None, ToUppercase, ToLowercase, Custom }
    public delegate string ModifierFunc(string text);

    string mText = "";
    int mFontSize = 16;
    Overflow mOverflow = Overflow.ShrinkContent;

    public UIFont bitmapFont;
    public Font trueTypeFont;
    public FontStyle fontStyle = FontStyle.Normal;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
    public int spacingX;
    public int spacingY;
    public bool useFloatSpacing;
    public float floatSpacingX;
    public float floatSpacingY;
    public bool overflowEllipsis;
    public int overflowWidth;
    public bool supportEncoding = true;
    public NGUIText.SymbolStyle symbolStyle = NGUIText.SymbolStyle.Normal;
    public int maxLineCount;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = Vector2.one;
    public Modifier modifier = Modifier.None;
    public ModifierFunc customModifier;
    public Crispness keepCrispWhenShrunk = Crispness.OnDesktop;
    /// <summary>When set, FixUnsupportChar drops the characters the label's font cannot draw.</summary>
    public bool CheckUnSupportChar;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; ProcessText(); }
    }

    public int fontSize { get { return mFontSize; } set { mFontSize = Mathf.Max(value, 1); ProcessText(); } }
    public int defaultFontSize { get { return bitmapFont != null ? bitmapFont.defaultSize : mFontSize; } }
    public int finalFontSize { get { return mFontSize; } }
    public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; ProcessText(); } }

    public Object ambigiousFont
    {
        get { return bitmapFont != null ? (Object)bitmapFont : trueTypeFont; }
        set { bitmapFont = value as UIFont; trueTypeFont = value as Font; }
    }

    public bool multiLine { get { return maxLineCount != 1; } set { maxLineCount = value ? 0 : 1; } }
    public float effectiveSpacingX { get { return useFloatSpacing ? floatSpacingX : spacingX; } }
    public float effectiveSpacingY { get { return useFloatSpacing ? floatSpacingY : spacingY; } }

    /// <summary>The text after the modifier, as it is printed.</summary>
    public string processedText
    {
        get
        {
            switch (modifier)
            {
                case Modifier.ToUppercase: return mText.ToUpper();
                case Modifier.ToLowercase: return mText.ToLower();
                case Modifier.Custom: return customModifier != null ? customModifier(mText) : mText;
                default: return mText;
            }
        }
    }

    public string printedText { get { string wrapped; Wrap(processedText, out wrapped); return wrapped; } }
    public Vector2 printedSize { get { return NGUIText.CalculatePrintedSize(printedText, mFontSize, effectiveSpacingX, effectiveSpacingY); } }

    /// <summary>Resizes the label to its text where its overflow method says so.</summary>
    public void ProcessText()
    {
        if (mOverflow == Overflow.ResizeFreely)
        {
            Vector2 size = NGUIText.CalculatePrintedSize(processedText, mFontSize, effectiveSpacingX, effectiveSpacingY);
            mWidth = Mathf.Max(Mathf.CeilToInt(size.x), minWidth);
            mHeight = Mathf.Max(Mathf.CeilToInt(size.y), minHeight);
        }
        else if (mOverflow == Overflow.ResizeHeight)
        {
            mHeight = Mathf.Max(Mathf.CeilToInt(printedSize.y), minHeight);
        }
    }

    public void ProcessAndRequest() { ProcessText(); }
    public void UpdateNGUIText() { }
    public override void MarkAsChanged() { ProcessText(); }
    public void AssumeNaturalSize() { ProcessText(); }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        ProcessText();
    }

    public bool Wrap(string text, out string finalText) { return Wrap(text, out finalText, maxLineCount); }

    /// <summary>Breaks text into lines that fit the width; false if it needs more than maxLineCount lines.</summary>
    public bool Wrap(string text, out string finalText, int maxLineCount)
    {
        if (mOverflow == Overflow.ResizeFreely) { finalText = text; return true; }
        return NGUIText.WrapText(text, mFontSize, effectiveSpacingX, mWidth, maxLineCount, out finalText);
    }

    /// <summary>How many leading characters to drop so the rest fits on one line.</summary>
    public int CalculateOffsetToFit(string text)
    {
        int offset = 0;
        while (offset < text.Length && NGUIText.CalculatePrintedSize(text.Substring(offset), mFontSize, effectiveSpacingX, 0f).x > mWidth) offset++;
        return offset;
    }

    // The stand-in places no glyphs, so there is no character, word or link under a point.
    public int GetCharacterIndexAtPosition(Vector3 worldPosition, bool precise) { return -1; }
    public int GetCharacterIndexAtPosition(Vector2 localPosition, bool precise) { return -1; }
    public string GetWordAtPosition(Vector3 worldPosition) { return null; }
    public string GetWordAtPosition(Vector2 localPosition) { return null; }
    public string GetUrlAtPosition(Vector3 worldPosition) { return null; }
    public string GetUrlAtPosition(Vector2 localPosition) { return null; }

    public string GetWordAtCharacterIndex(int characterIndex)
    {
        if (characterIndex < 0 || characterIndex >= mText.Length) return null;
        int start = characterIndex;
        while (start > 0 && !char.IsWhiteSpace(mText[start - 1])) start--;
        int end = characterIndex;
        while (end < mText.Length && !char.IsWhiteSpace(mText[end])) end++;
        return end > start ? mText.Substring(start, end - start) : null;
    }

    /// <summary>The link target of a [url=...] tag around the character.</summary>
    public string GetUrlAtCharacterIndex(int characterIndex)
    {
        if (characterIndex < 0 || characterIndex >= mText.Length) return null;
        int open = mText.LastIndexOf("[url=", characterIndex, System.StringComparison.Ordinal);
        if (open < 0) return null;
        int close = mText.IndexOf("[/url]", open, System.StringComparison.Ordinal);
        int nameEnd = mText.IndexOf(']', open);
        if (nameEnd < 0 || (close >= 0 && close < characterIndex)) return null;
        return mText.Substring(open + 5, nameEnd - open - 5);
    }

    // The stand-in places no glyphs, so a key moves the caret nowhere.
    public int GetCharacterIndex(int currentIndex, KeyCode key) { return currentIndex; }

    // Geometry: nothing is drawn, so these add no vertices.
    public void PrintOverlay(int start, int end, UIGeometry caret, UIGeometry highlight, Color caretColor, Color highlightColor) { }
    public void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols) { }
    public Vector2 ApplyOffset(BetterList<Vector3> verts, int start) { return Vector2.zero; }
    public void ApplyShadow(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols, int start, int end, float x, float y) { }

    /// <summary>Shows a value: its text, or nothing for null.</summary>
    public void SetData(object data) { text = data != null ? data.ToString() : ""; }

    // The project's own progress hooks, called only from Lua; no C# caller says what they show.
    public void SetCurrentProgress() { }
    public void SetCurrentPercent() { }
    public void SetCurrentSelection() { }

    /// <summary>Drops characters beyond the basic plane, which the label's fonts cannot draw.</summary>
    public string FixUnsupportChar(string str)
    {
        if (!CheckUnSupportChar || string.IsNullOrEmpty(str)) return str;
        StringBuilder builder = new StringBuilder(str.Length);
        foreach (char character in str)
            if (!char.IsSurrogate(character)) builder.Append(character);
        return builder.ToString();
    }
}

public class UIFont : MonoBehaviour
{
    public Font dynamicFont;
    public FontStyle dynamicFontStyle = FontStyle.Normal;
    public int defaultSize = 16;

    public bool isDynamic { get { return dynamicFont != null; } }
}

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }
    public enum SymbolStyle { None, Normal, Colored }

    /// <summary>A character's advance: half the font size for narrow (ASCII) characters, the whole size for others.</summary>
    public static float CharacterWidth(char character, int fontSize)
    {
        return character < 128 ? fontSize * 0.5f : fontSize;
    }

    public static Vector2 CalculatePrintedSize(string text, int fontSize, float spacingX, float spacingY)
    {
        if (string.IsNullOrEmpty(text)) return Vector2.zero;
        string[] lines = text.Split('\n');
        float widest = 0f;
        foreach (string line in lines)
        {
            float lineWidth = 0f;
            foreach (char character in line) lineWidth += CharacterWidth(character, fontSize) + spacingX;
            widest = Mathf.Max(widest, lineWidth);
        }
        return new Vector2(widest, lines.Length * fontSize + (lines.Length - 1) * spacingY);
    }

    /// <summary>Breaks text at the width; false when it needs more than maxLineCount lines (0: no limit).</summary>
    public static bool WrapText(string text, int fontSize, float spacingX, int width, int maxLineCount, out string finalText)
    {
        StringBuilder builder = new StringBuilder();
        int lines = 1;
        float lineWidth = 0f;
        foreach (char character in text ?? "")
        {
            float advance = CharacterWidth(character, fontSize) + spacingX;
            if (character == '\n') { lines++; lineWidth = 0f; }
            else if (lineWidth + advance > width && lineWidth > 0f) { builder.Append('\n'); lines++; lineWidth = advance; }
            else lineWidth += advance;
            if (maxLineCount > 0 && lines > maxLineCount) { finalText = builder.ToString(); return false; }
            builder.Append(character);
        }
        finalText = builder.ToString();
        return true;
    }

    /// <summary>Reads the hexadecimal RRGGBB at offset.</summary>
    public static Color ParseColor24(string text, int offset)
    {
        int value = System.Convert.ToInt32(text.Substring(offset, 6), 16);
        return new Color(((value >> 16) & 0xff) / 255f, ((value >> 8) & 0xff) / 255f, (value & 0xff) / 255f);
    }
}
