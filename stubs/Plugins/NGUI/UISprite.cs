// Stand-in for NGUI's UIBasicSprite, UISprite, UITexture, UIAtlas and UISpriteData: widgets showing an atlas sprite or a texture.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
    public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

    public Type type = Type.Simple;
    public FillDirection fillDirection = FillDirection.Radial360;
    public bool invert;

    float mFillAmount = 1f;

    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

/// <summary>One sprite's place in an atlas.</summary>
public class UISpriteData
{
    public string name = "Sprite";
    public int x;
    public int y;
    public int width;
    public int height;
}

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();
    public Material spriteMaterial;
    public bool premultipliedAlpha;

    public Texture texture { get { return spriteMaterial != null ? spriteMaterial.mainTexture : null; } }

    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        return spriteList.Find(sprite => sprite.name == name);
    }
}

public class UISprite : UIBasicSprite
{
    // Serialized as in the toolkit: a prefab's sprite comes with its atlas (a blank one on a placeholder) and its name.
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName;

    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

    public UISpriteData GetAtlasSprite() { return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null; }

    public override Material material { get { return mAtlas != null ? mAtlas.spriteMaterial : null; } set { } }

    /// <summary>Takes the sprite's own size from the atlas.</summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        UISpriteData sprite = GetAtlasSprite();
        if (sprite != null && type != Type.Sliced && type != Type.Tiled) SetDimensions(sprite.width, sprite.height);
    }
}

public class UITexture : UIBasicSprite
{
    Texture mTexture;
    Material mMaterial;
    Shader mShader;
    Material mDynamicMat;

    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

    public override Texture mainTexture { get { return mTexture != null ? mTexture : mMaterial != null ? mMaterial.mainTexture : null; } set { mTexture = value; } }

    public override Material material
    {
        get { return mMaterial; }
        set { mMaterial = value; mDynamicMat = null; }
    }

    public override Shader shader
    {
        get { return mShader != null ? mShader : mMaterial != null ? mMaterial.shader : null; }
        set { mShader = value; mDynamicMat = null; }
    }

    /// <summary>The material instance this texture draws with, made from its material or shader.</summary>
    public Material DynamicMat
    {
        get
        {
            if (mDynamicMat == null && mMaterial != null) mDynamicMat = new Material(mMaterial);
            else if (mDynamicMat == null && mShader != null) mDynamicMat = new Material(mShader);
            return mDynamicMat;
        }
    }

    /// <summary>Takes the texture's own size.</summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        Texture texture = mainTexture;
        if (texture != null) SetDimensions(texture.width, texture.height);
    }
}
