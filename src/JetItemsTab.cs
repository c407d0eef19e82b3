/*
 * A tab that fills its list with every JetBuffsInfo from the DB when shown and clears it when
 * hidden.
 */
using UnityEngine;

public class JetItemsTab : GUITab
{
    [SerializeField]
    GUIList itemList;

    public override void OnShow(object arg)
    {
        var _items = DB.GetDBItems<JetBuffsInfo>();
        itemList.ForceUpdate(DB.ConvertToArray<JetBuffsInfo>(_items));
    }

    public override void OnHide(object arg)
    {
        itemList.ForceClear();
    }
}
