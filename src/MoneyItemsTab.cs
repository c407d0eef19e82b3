using UnityEngine;


/// <summary>
/// A tab that fills its list with every GameMoneyPurchaseInfo from the DB when shown and clears it
/// when hidden.
/// </summary>
public class MoneyItemsTab : GUITab
{
    [SerializeField]
    GUIList itemList;

    public override void OnShow(object arg)
    {
        var _items = DB.GetDBItems<GameMoneyPurchaseInfo>();
        itemList.ForceUpdate(DB.ConvertToArray<GameMoneyPurchaseInfo>(_items));
    }

    public override void OnHide(object arg)
    {
        itemList.ForceClear();
    }
}
