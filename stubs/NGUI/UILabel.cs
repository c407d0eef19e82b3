// Stand-in for NGUI (UILabel): a widget holding its text.
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField]
    string mText;

    public string text
    {
        get { return mText; }
        set
        {
            if (mText != value)
            {
                mText = value;
                MarkAsChanged();
            }
        }
    }
}
