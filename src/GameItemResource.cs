/*
 * Component recording which DBItem a GameObject was instantiated from, set by DBItem.Create.
 */
using UnityEngine;

public class GameItemResource : MonoBehaviour
{
    [SerializeField]
    DBItem item;

    public DBItem GetItem(){
        return item;
    }

    public void SetItem(DBItem _item){
        this.item = _item;
    }
}
