using UnityEngine;

/// <summary>
/// A row of a GUIList, filled from one item.
/// </summary>
public abstract class GUIListItem : MonoBehaviour
{
    public abstract void UpdateItem(object obj);
}
