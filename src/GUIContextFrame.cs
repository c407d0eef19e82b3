/*
 * Frame component base: subclasses handle OnShow arguments, Hide deactivates the GameObject.
 */
using UnityEngine;

public class GUIContextFrame : MonoBehaviour
{
	public NGUIFrame parentFrame;

	/// <summary>
	/// Does nothing unless overridden; any object may be passed.
	/// </summary>
	public virtual void OnShow(object arg) {}
	public void Hide() {	this.gameObject.SetActive(false); }
}
