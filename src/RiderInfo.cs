/*
 * A purchasable item that describes a rider and is passed to Rider.SetRider; it adds a serialized
 * BaseDefence of 1.
 */
using UnityEngine;

public class RiderInfo : PurchasebleItemInfo 
{

	[SerializeField]
	private float BaseDefence = 1f;

}
