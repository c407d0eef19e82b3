/*
 * Serializable snapshot of a time offset plus position and rotation components.
 */
using UnityEngine;
using System;

[Serializable]
public class FrameData{
	public float timefromstart;
	public float posX;
	public float posY;
	public float posZ;

	public float rotX;
	public float rotY;
	public float rotZ;
}
