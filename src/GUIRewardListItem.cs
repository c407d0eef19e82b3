/*
 * A list row showing one reward's amount and the icon of its resource.
 */
using UnityEngine;

public class GUIRewardListItem : GUIListItem
{
    PriceResourceData data;

    [SerializeField]
    UILabel value;

    [SerializeField]
    UITexture Icon;

    public override void UpdateItem (object obj)
	{
        data = (PriceResourceData) obj;

        value.text = data.amount.ToString();
        Icon.mainTexture = data.resource.LoadIcon(); 
        Icon.Update();

	}
}
