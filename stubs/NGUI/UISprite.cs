// Stand-in for NGUI (UISprite): a widget whose size is its transform's scale, as in NGUI.
using UnityEngine;

public class UISprite : UIWidget
{
    // Size relative to the transform's scale; a plain sprite fills its scale exactly.
    public Vector2 relativeSize
    {
        get { return Vector2.one; }
    }
}
