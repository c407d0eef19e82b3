/*
 * Mirrors whether this widget is currently held down, as reported through the OnPress message.
 */
using UnityEngine;

public class RepeatButtons : MonoBehaviour {

    public bool mIsPressed = false;		

    void OnPress(bool isPressed)
    {
         mIsPressed = isPressed; 
    }
}
