/*
 * Shows onLoadFrame each time GUIHelperBasic raises onGuiCleared while this component is enabled.
 */
using UnityEngine;

public class GUIStart : MonoBehaviour {

    [SerializeField]
    NGUIFrameInfo onLoadFrame;

    void CreateMainFrame()
    {
        NGUIFrame.Show(onLoadFrame);
        
    }

    void OnEnable()
    {
        GUIHelperBasic.onGuiCleared += CreateMainFrame;
    }

    void OnDisable()
    {
        GUIHelperBasic.onGuiCleared -= CreateMainFrame; 
    }
	     
}
