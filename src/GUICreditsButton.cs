/*
 * A button handler that opens the frame described by creditsInfo.
 */
using UnityEngine;

public class GUICreditsButton : MonoBehaviour {

    [SerializeField]
    private NGUIFrameInfo creditsInfo;

    void G_Show()
    {
        NGUIFrame.Show(creditsInfo); 
    }
}
