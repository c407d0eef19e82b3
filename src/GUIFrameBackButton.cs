/*
 * A button handler that delegates to GUIHelperBasic.Instance.GoBack.
 */
using UnityEngine;

public class GUIFrameBackButton : MonoBehaviour {


   
    void G_InstantBack()
    {
        GUIHelperBasic.Instance.GoBack();
        
    }
}
