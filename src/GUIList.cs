using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of rows made from the row prefab, one row per item, laid out one under another.
/// </summary>
public class GUIList : MonoBehaviour
{
    [SerializeField]
    GameObject itemPrefab;

    [SerializeField]
    float rowHeight = 100f;

    List<GUIListItem> rows = new List<GUIListItem>();

    /// <summary>
    /// Reuses rows in order, adds one only when the items outrun them and destroys the surplus from
    /// the end; positions are left to Reposition.
    /// </summary>
    public void ForceUpdate(object[] items)
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (i == rows.Count)
            {
                var row = (GameObject)Instantiate(itemPrefab);
                row.transform.parent = transform;
                rows.Add(row.GetComponent<GUIListItem>());
            }
            rows[i].UpdateItem(items[i]);
        }
        while (rows.Count > items.Length)
        {
            RemoveRow(rows.Count - 1);
        }
    }

    public void ForceUpdate2(PriceResourceData[] items)
    {
        ForceUpdate(Array.ConvertAll(items, item => (object)item));
    }

    public void ForceClear()
    {
        while (rows.Count > 0)
        {
            RemoveRow(rows.Count - 1);
        }
    }

    public void Reposition()
    {
        for (int i = 0; i < rows.Count; i++)
        {
            // Row i sits i × rowHeight down: with 100, the third row is at y = -200.
            rows[i].transform.localPosition = new Vector3(0, -i * rowHeight, 0);
        }
    }

    void RemoveRow(int index)
    {
        Destroy(rows[index].gameObject);
        rows.RemoveAt(index);
    }
}
