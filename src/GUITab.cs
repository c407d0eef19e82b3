using UnityEngine;

/// <summary>
/// A tab page; NGUI's tab checkbox sends OnActivate when it is checked or unchecked.
/// </summary>
public class GUITab : MonoBehaviour
{
    public virtual void OnShow(object arg)
    {
    }

    public virtual void OnHide(object arg)
    {
    }

    void OnActivate(bool isChecked)
    {
        if (isChecked)
            OnShow(null);
        else
            OnHide(null);
    }
}
