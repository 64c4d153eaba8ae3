/*
 * Unity component that shows floating NGUI labels. It animates each label's offset, alpha and
 * scale with three AnimationCurves and recycles labels through a pool. Create either reuses a
 * hidden pooled entry or builds a new UILabel child, and Delete hides an entry and returns it to
 * the pool. Update moves and fades every live entry each frame and retires an entry once the
 * longest curve has ended. Start must cache the curve keys before Update runs. On enable, the
 * older serialized font field is moved into bitmapFont or trueTypeFont.
 */
using UnityEngine;
using Destiny.Framework;
using System.Linq;
using System.Collections.Generic;
using System.Text;

public class HUDLabelText : MonoBehaviour
{
    /// <summary>
    /// Animation state for one label; movementStart reads and writes the same value as time.
    /// </summary>
    protected class Entry
    {
        public float time;
        public float offset;
        public float offsetRandomX;
        public float offsetRandomY;
        public float val;
        public UILabel label;
        public bool fadeOut;
        /// <summary>
        /// Seconds the entry has been held at its 0.3 s pose in Update; after 5 the hold ends.
        /// </summary>
        public float stayTime;

        public float movementStart
        {
            set
            {
                this.time = value;
            }
            get
            {
                return this.time;
            }
        }
    }

    /// <summary>
    /// Older serialized font. OnEnable moves it into trueTypeFont or bitmapFont and then clears it.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    UIFont font;

    public UIFont bitmapFont;

    public Font trueTypeFont;

    public int fontSize = 20;
    public FontStyle fontStyle;

    public Color FontColor = Color.white;

    public bool applyGradient;

    public Color gradientTop = Color.white;

    public Color gradienBottom = new Color(0.7f, 0.7f, 0.7f);

    public UILabel.Effect effect;

    public Color effectColor = Color.black;

    /// <summary>
    /// Vertical offset by seconds since movementStart, rising from 0 at 0 s to 40 at 3 s.
    /// </summary>
    public AnimationCurve offsetCurve = new AnimationCurve(new Keyframe[]
    {
	new Keyframe(0f, 0f),
	new Keyframe(3f, 40f)
    });

    /// <summary>
    /// Alpha stays 1 until 1 s, because evaluation before the first key gives that key's value,
    /// then falls to 0 at 3 s.
    /// </summary>
    public AnimationCurve alphaCurve = new AnimationCurve(new Keyframe[]
    {
	new Keyframe(1f, 1f),
	new Keyframe(3f, 0f)
    });

    /// <summary>
    /// Scale grows from 0 to full size over the first 0.25 s.
    /// </summary>
    public AnimationCurve scaleCurve = new AnimationCurve(new Keyframe[]
    {
	new Keyframe(0f, 0f),
	new Keyframe(0.25f, 1f)
    });

    /// <summary>
    /// Counts labels built by Create and gives each new label its name.
    /// </summary>
    private int counter;

    /// <summary>
    /// Live entries that Update animates.
    /// </summary>
    private List<HUDLabelText.Entry> mList = new List<HUDLabelText.Entry>();

    /// <summary>
    /// Hidden entries waiting to be reused. Create takes from the end of this list.
    /// </summary>
    private List<HUDLabelText.Entry> mUnused = new List<HUDLabelText.Entry>();

    /// <summary>
    /// Static, so it is shared by every instance and holds the entry most recently added by any of
    /// them.
    /// </summary>
    private static HUDLabelText.Entry CurrentEntry;

    private bool mUseDynamicFont;

    /// <summary>
    /// Keys cached in Start. Update reads only the last key's time from each array.
    /// </summary>
    private Keyframe[] offsets;

    private Keyframe[] alphas;

    private Keyframe[] scales;

    /// <summary>
    /// Orders entries by ascending start time; equal times compare as 0.
    /// </summary>
    private static int Comparison(HUDLabelText.Entry a, HUDLabelText.Entry b)
    {
        if (a.movementStart < b.movementStart)
        {
            return -1;
        }
        if (a.movementStart > b.movementStart)
        {
            return 1;
        }
        return 0;
    }

    public bool isVisible
    {
        get
        {
            // Entries hidden by OnDisable remain in mList, so this can stay true while nothing is
            // drawn.
            return this.mList.Count != 0;
        }
    }

    public Object ambigiousFont
    {
        get
        {
            // Priority when reading is true-type font, then bitmap font, then the older field.
            if (this.trueTypeFont != null)
            {
                return this.trueTypeFont;
            }
            if (this.bitmapFont != null)
            {
                return this.bitmapFont;
            }
            return this.font;
        }
        set
        {
            // Assigning one kind of font clears the others. Values that are neither a Font nor a
            // UIFont, including null, leave every field unchanged.
            if (value is Font)
            {
                this.trueTypeFont = (value as Font);
                this.bitmapFont = null;
                this.font = null;
                return;
            }
            if (value is UIFont)
            {
                this.bitmapFont = (value as UIFont);
                this.trueTypeFont = null;
                this.font = null;
            }
        }
    }

    public void Preload(string spriteName)
    {
        // Each pass goes through Create, which takes a pooled entry when the pool is not empty.
        // The entry is then moved straight back from the live list to the pool and hidden.
        for (int i = this.mUnused.Count; i <= 5; i++)
        {
            HUDLabelText.Entry entry = this.Create("01234");
            this.mList.Remove(entry);
            this.mUnused.Add(entry);
            NGUITools.SetActive(entry.label.gameObject, false);
        }
    }

    private HUDLabelText.Entry Create(string str)
    {
        // A reused entry resets only its time, depth, visibility, text and offset. Its style, val,
        // fadeOut, stayTime and random offsets carry over from its last use.
        if (this.mUnused.Count > 0)
        {
            HUDLabelText.Entry entry = this.mUnused[this.mUnused.Count - 1];
            this.mUnused.RemoveAt(this.mUnused.Count - 1);
            entry.time = Time.realtimeSinceStartup;
            entry.label.depth = NGUITools.CalculateNextDepth(base.gameObject);
            NGUITools.SetActive(entry.label.gameObject, true);
            entry.label.text = str;
            entry.offset = 0f;
            this.mList.Add(entry);
            return entry;
        }
        HUDLabelText.Entry newEntry = new HUDLabelText.Entry();
        newEntry.time = Time.realtimeSinceStartup;
        // The widget is added as a child of this object with depth int.MaxValue.
        newEntry.label = NGUITools.AddWidget<UILabel>(base.gameObject, int.MaxValue);
        newEntry.label.name = this.counter.ToString();
        newEntry.label.ambigiousFont = this.ambigiousFont;
        newEntry.label.fontSize = this.fontSize;
        newEntry.label.fontStyle = this.fontStyle;
        newEntry.label.applyGradient = this.applyGradient;
        newEntry.label.gradientTop = this.gradientTop;
        newEntry.label.gradientBottom = this.gradienBottom;
        newEntry.label.effectStyle = this.effect;
        newEntry.label.effectColor = this.effectColor;
        newEntry.label.color = this.FontColor;
        // ResizeFreely lets the label size itself to its text.
        newEntry.label.overflowMethod = UILabel.Overflow.ResizeFreely;
        newEntry.label.alignment = NGUIText.Alignment.Center;
        newEntry.label.text = str;
        this.mList.Add(newEntry);
        this.counter++;
        return newEntry;
    }

    /// <summary>
    /// Hides the entry and pools it instead of destroying the label.
    /// </summary>
    private void Delete(HUDLabelText.Entry ent)
    {
        this.mList.Remove(ent);
        this.mUnused.Add(ent);
        NGUITools.SetActive(ent.label.gameObject, false);
    }

    public void Add(string obj)
    {
        // A disabled component adds nothing.
        if (!base.enabled)
        {
            return;
        }
        int num = 0;
        float val = 0f;
        StringBuilder stringBuilder = new StringBuilder();
        if (num >= 0)
        {
            stringBuilder.Append("+");
        }
        stringBuilder.Append(Mathf.RoundToInt(val));
        string text = stringBuilder.ToString();
        HUDLabelText.Entry entry = this.Create(obj);
        entry.val = val;
        // Keeps mList ordered by start time after the new entry is appended.
        this.mList.Sort(new System.Comparison<HUDLabelText.Entry>(HUDLabelText.Comparison));
        HUDLabelText.CurrentEntry = entry;
        // fadeOut set to true makes Update skip the 0.3 s hold, so the entry runs its full curves
        // and is retired.
        entry.fadeOut = true;
    }

    public void Fade()
    {
    }

    private void OnEnable()
    {
        if (this.font != null)
        {
            // A dynamic UIFont is replaced by its underlying font and style. Otherwise the legacy
            // font becomes bitmapFont, unless a bitmap font is already set.
            if (this.font.isDynamic)
            {
                this.trueTypeFont = this.font.dynamicFont;
                this.fontStyle = this.font.dynamicFontStyle;
                this.mUseDynamicFont = true;
            }
            else if (this.bitmapFont == null)
            {
                this.bitmapFont = this.font;
                this.mUseDynamicFont = false;
            }
            this.font = null;
        }
    }

    /// <summary>
    /// Unity calls this when inspector values change; it resolves the fields down to a single font.
    /// </summary>
    private void OnValidate()
    {
        Font ttf = this.trueTypeFont;
        UIFont fnt = this.bitmapFont;
        this.bitmapFont = null;
        this.trueTypeFont = null;
        // The true-type font is kept when no bitmap font is set, or when the previous mode was not
        // dynamic. With both fonts set in dynamic mode, the bitmap font is used instead.
        if (ttf != null && (fnt == null || !this.mUseDynamicFont))
        {
            this.bitmapFont = null;
            this.trueTypeFont = ttf;
            this.mUseDynamicFont = true;
            return;
        }
        if (fnt != null)
        {
            // A dynamic UIFont is replaced by its underlying font, style and default size.
            if (fnt.isDynamic)
            {
                this.trueTypeFont = fnt.dynamicFont;
                this.fontStyle = fnt.dynamicFontStyle;
                this.fontSize = fnt.defaultSize;
                this.mUseDynamicFont = true;
                return;
            }
            this.bitmapFont = fnt;
            this.mUseDynamicFont = false;
            return;
        }
        else
        {
            // With no bitmap font, trueTypeFont is restored as it was, even if it is null.
            this.trueTypeFont = ttf;
            this.mUseDynamicFont = true;
        }
    }

    private void OnDisable()
    {
        // The loop walks backwards so that RemoveAt does not shift entries still to be visited.
        // Labels are hidden but stay in mList, while entries whose label was destroyed are
        // dropped.
        for (int i = this.mList.Count; i > 0; )
        {
            HUDLabelText.Entry entry = this.mList[--i];
            if (entry.label != null)
            {
                entry.label.enabled = false;
            }
            else
            {
                this.mList.RemoveAt(i);
            }
        }
    }

    private void Start()
    {
        // Caches the keys Update needs for the curve end times; Update fails if this has not run
        // first.
        this.offsets = this.offsetCurve.keys;
        this.alphas = this.alphaCurve.keys;
        this.scales = this.scaleCurve.keys;
    }

    private void Update()//这里是主要是曲线的计算
    {
        float time = RealTime.time;
        // Takes each curve's end from its last key, which works only if the keys are in time
        // order.
        float offsetEnd = this.offsets[this.offsets.Length - 1].time;
        float alphaEnd = this.alphas[this.alphas.Length - 1].time;
        float scalesEnd = this.scales[this.scales.Length - 1].time;
        // An entry is retired once it is past the longest curve. With the default curves that is
        // max(3, 3, 0.25) = 3 s.
        float totalEnd = Mathf.Max(scalesEnd, Mathf.Max(offsetEnd, alphaEnd));
        // The loop walks backwards because Delete removes the entry from mList.
        for (int i = this.mList.Count; i > 0; )
        {
            HUDLabelText.Entry entry = this.mList[--i];
            float t = time - entry.movementStart;
            entry.offset = this.offsetCurve.Evaluate(t);
            entry.label.alpha = this.alphaCurve.Evaluate(t);
            float scale = this.scaleCurve.Evaluate(time - entry.time);
            // Scale is floored at 0.001 because the scale curve gives 0 at t = 0.
            if (scale < 0.001f)
            {
                scale = 0.001f;
            }
            entry.label.cachedTransform.localScale = new Vector3(scale, scale, scale);
            // Retired entries leave mList here, so the positioning pass below never sees them.
            if (t > totalEnd)
            {
                this.Delete(entry);
            }
            else
            {
                entry.label.enabled = true;
            }
        }
        float minOffset = 0f;
        for (int i = this.mList.Count; i > 0; )
        {
            HUDLabelText.Entry entry = this.mList[--i];
            float elapsed = time - entry.movementStart;
            // An entry that is not fading has its start pushed forward so that elapsed stays at
            // 0.3 s, which freezes its curves at that pose. Once stayTime passes 5 s, fadeOut is
            // set and the curves run on.
            if (elapsed > 0.3f && !entry.fadeOut)
            {
                entry.movementStart = time - 0.3f;
                entry.stayTime += Time.deltaTime;
                if (entry.stayTime > 5f)
                {
                    entry.fadeOut = true;
                }
            }
            // x moves linearly from 0 to offsetRandomX over the first 0.3 s. For example, at 0.15
            // s with offsetRandomX 10, x is 5.
            float x = (elapsed <= 0.3f) ? (elapsed / 0.3f * entry.offsetRandomX) : entry.offsetRandomX;
            // minOffset is 0, so negative curve offsets are clamped to 0.
            float y = Mathf.Max(minOffset, entry.offset) + ((elapsed <= 0.3f) ? (elapsed / 0.3f * entry.offsetRandomY) : entry.offsetRandomY);
            // z is fixed at 20.
            entry.label.cachedTransform.localPosition = new Vector3(x, y, 20f);
        }
    }
}
