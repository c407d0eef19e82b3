/*
 * On show, fills the list with every RiderBuffsInfo from the DB; on hide, clears it, so each
 * opening reloads the items.
 */
using UnityEngine;

public class RiderItemsTab : GUITab
{

    [SerializeField]
    GUIList itemList;

    public override void OnShow(object arg)
    {
        var items = DB.GetDBItems<RiderBuffsInfo>();
        itemList.ForceUpdate(DB.ConvertToArray(items));
    }

    public override void OnHide(object arg)
    {
        itemList.ForceClear();
    }

}
