// Stand-in for NGUI (UILocalize): puts the localized text of its key on the UILabel beside it.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
    [SerializeField]
    string mKey;

    public string key
    {
        get { return mKey; }
        set
        {
            mKey = value;
            Apply();
        }
    }

    void Start()
    {
        Apply();
    }

    void Apply()
    {
        UILabel label = GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(mKey))
        {
            label.text = Localization.Localize(mKey);
        }
    }
}
