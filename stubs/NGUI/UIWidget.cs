// Stands in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture): what the game reads and sets on them
// (colour, size, aspect locking, label text, sprite name, fill). Nothing is drawn; art is blank.
using UnityEngine;

[StandInComponent]
public class UIWidget : MonoBehaviour
{
    public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

    public int depth;
    public float aspectRatio = 1f;
    public bool autoResizeBoxCollider;

    Color mColor = Color.white;
    AspectRatioSource mKeep = AspectRatioSource.Free;
    protected int mWidth = 100;
    protected int mHeight = 100;

    public Color color { get { return mColor; } set { mColor = value; } }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor = new Color(mColor.r, mColor.g, mColor.b, value); }
    }

    // As in NGUI, locking takes the current width/height ratio, which later size changes keep.
    public AspectRatioSource keepAspectRatio
    {
        get { return mKeep; }
        set
        {
            if (value != AspectRatioSource.Free && mKeep == AspectRatioSource.Free)
                aspectRatio = (float)mWidth / mHeight;
            mKeep = value;
        }
    }

    public int width
    {
        get { return mWidth; }
        set
        {
            mWidth = System.Math.Max(value, 2);
            if (mKeep == AspectRatioSource.BasedOnWidth)
                mHeight = System.Math.Max((int)System.Math.Round(mWidth / aspectRatio), 2);
            else if (mKeep == AspectRatioSource.Free)
                aspectRatio = (float)mWidth / mHeight;
        }
    }

    public int height
    {
        get { return mHeight; }
        set
        {
            mHeight = System.Math.Max(value, 2);
            if (mKeep == AspectRatioSource.BasedOnHeight)
                mWidth = System.Math.Max((int)System.Math.Round(mHeight * aspectRatio), 2);
            else if (mKeep == AspectRatioSource.Free)
                aspectRatio = (float)mWidth / mHeight;
        }
    }

    // Sets the widget to its content's own size; a widget without content keeps its size.
    public virtual void MakePixelPerfect() { }
}

[StandInComponent]
public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }

    public string text = string.Empty;
    public Color effectColor = Color.black;
    public Effect effectStyle = Effect.None;
}

[StandInComponent]
public class UISprite : UIWidget
{
    // The size every blank placeholder sprite has in its (blank) atlas.
    public const int BLANK_SPRITE_SIZE = 32;

    public string spriteName = string.Empty;

    float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }

    public override void MakePixelPerfect()
    {
        AspectRatioSource keep = keepAspectRatio;
        keepAspectRatio = AspectRatioSource.Free;
        width = BLANK_SPRITE_SIZE;
        height = BLANK_SPRITE_SIZE;
        keepAspectRatio = keep;
    }
}

[StandInComponent]
public class UITexture : UIWidget
{
    public Texture2D mainTexture;
}
