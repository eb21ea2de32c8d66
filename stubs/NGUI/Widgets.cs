// Stand-in for the NGUI widget library (the game's modified copy): widgets keep the state the game sets
// (text, sprite, colour, alpha, size, depth, pivot) and draw nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight
    }

    [SerializeField] Color mColor = Color.white;
    [SerializeField] int mWidth = 100;
    [SerializeField] int mHeight = 100;
    [SerializeField] Pivot mPivot = Pivot.Center;

    public Color color { get { return mColor; } set { mColor = value; } }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width { get { return mWidth; } set { mWidth = value < 2 ? 2 : value; } }
    public int height { get { return mHeight; } set { mHeight = value < 2 ? 2 : value; } }
    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    // Where the pivot sits inside the rectangle, from (0,0) bottom-left to (1,1) top-right.
    public Vector2 pivotOffset
    {
        get
        {
            int p = (int)mPivot;
            return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
        }
    }

    // The rectangle's centre relative to the pivot, in the widget's local space.
    public Vector3 localCenter
    {
        get
        {
            Vector2 po = pivotOffset;
            return new Vector3((0.5f - po.x) * mWidth, (0.5f - po.y) * mHeight, 0f);
        }
    }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = string.Empty;
    [SerializeField] int mFontSize = 16;

    public string text { get { return mText; } set { mText = value ?? string.Empty; } }
    public int fontSize { get { return mFontSize; } set { mFontSize = value; } }
    public Font trueTypeFont { get; set; }
    public bool supportEncoding { get; set; } = true;
    public NGUIText.SymbolStyle symbolStyle { get; set; }

    // No font metrics here: the text is taken as fitting the label.
    public bool Wrap(string text, out string final)
    {
        final = text ?? string.Empty;
        return true;
    }
}

public class UISprite : UIWidget
{
    public delegate void SpriteCallback(UISprite sprite);

    [SerializeField] string mSpriteName = string.Empty;

    public SpriteCallback mEnableCallback;
    public SpriteCallback mDisableCallback;

    public UIAtlas atlas { get; set; }
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? string.Empty; } }

    /// <summary>The atlas this sprite draws from, by name (the game's addition).</summary>
    public string AtlasName { get; set; }

    // Called when the atlas manager lets go of the sprite's atlas.
    public void OnAtlasDisconn() { atlas = null; }

    void OnEnable()
    {
        if (mEnableCallback != null) mEnableCallback(this);
    }

    void OnDisable()
    {
        if (mDisableCallback != null) mDisableCallback(this);
    }
}

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }
}

public class UIAtlas : MonoBehaviour
{
}

// NGUI's spinning-icon script: nothing is drawn, so it has nothing to turn.
public class Spin : MonoBehaviour
{
}

public class UIFont : MonoBehaviour
{
}
