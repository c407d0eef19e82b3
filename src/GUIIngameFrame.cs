/*
 * In-game frame whose show and hide hooks do nothing.
 */
using UnityEngine;

public class GUIIngameFrame : NGUIFrame {

    public override void OnShow(object arg = null)
    {
   
    }

    public override void OnHide()
    {

    }
}
