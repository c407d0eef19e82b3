/*
 * Declares a DBItem subclass that adds no members of its own.
 */
using UnityEngine;

public class NGUIContextMenuInfo : DBItem
{
}
