/*
 * A frame button that notifies onBackToMainScene subscribers first, then loads scene index 0.
 */
using UnityEngine;
using System;

public class GUIFrameSceneBackButton : GUIContextFrame {

    public static event Action onBackToMainScene;
    public void G_BackToScene()
    {
        if ( onBackToMainScene != null)
            onBackToMainScene();

        LevelLoaderModule.Instance.LoadLevel(0);
    }

}
