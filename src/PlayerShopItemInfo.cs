/*
 * Purchasable database item type adding no members to PurchasebleItemInfo.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PlayerShopItemInfo : PurchasebleItemInfo
{
}
