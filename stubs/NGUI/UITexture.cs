// Stand-in for NGUI (UITexture): a widget showing one texture.
using UnityEngine;

public class UITexture : UIWidget
{
    [SerializeField]
    Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set
        {
            if (mTexture != value)
            {
                mTexture = value;
                MarkAsChanged();
            }
        }
    }
}
