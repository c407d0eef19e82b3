using UnityEngine;

/// <summary>
/// Database item of a frame: NGUIFrame.Show creates the frame from its prefab.
/// </summary>
public class NGUIFrameInfo : DBItem
{
}
