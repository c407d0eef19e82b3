/*
 * A popup whose OK opens the shop frame. Cancel hides the popup, and the show and hide hooks do
 * nothing.
 */
using UnityEngine;

public class GUIEarnMoneyPopUp : GUIPopUp {


    [SerializeField]
    NGUIFrameInfo shopFrame;

    public override void OnShow()
    {
        return;
    }
    public override void OnHide()
    {
    }

    public override void OnMB_OK()
    {
        NGUIFrame.Show(shopFrame); 
    }
    public override void OnMB_Cancel()
    {
        Hide(); 
    }
}
