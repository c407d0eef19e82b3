// Stand-in for NGUI (UILabel): a widget holding its text.
using UnityEngine;

public class UILabel : UIWidget
{
    public string text;
}
