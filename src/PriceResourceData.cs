/*
 * Pairs a player resource with a float amount, and is marked serializable.
 */
using System;

[Serializable]
public struct PriceResourceData
{
    public PlayerResourcesInfo resource;
    public float amount;
}
