using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GUI root of a scene: holds the current frame and the frames to go back to.
/// </summary>
public class GUIHelperBasic : MonoBehaviour
{
    public static GUIHelperBasic Instance;
    public static event Action onGuiCleared;
    public static event Action onGuiBackFrame;

    public NGUIFrame currentFrame;
    List<NGUIFrameInfo> backFrames = new List<NGUIFrameInfo>();
    List<object> backArgs = new List<object>();

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        ClearGUI();
    }

    /// <summary>
    /// Hides the current frame and forgets the history; listeners show the start frame again.
    /// </summary>
    public void ClearGUI()
    {
        HideCurrentFrame();
        backFrames.Clear();
        backArgs.Clear();
        if (onGuiCleared != null)
            onGuiCleared();
    }

    public void GoBack()
    {
        if (onGuiBackFrame != null)
            onGuiBackFrame();
        int last = backFrames.Count - 1;
        if (last < 1)
        {
            ClearGUI();
            return;
        }
        var info = backFrames[last - 1];
        var arg = backArgs[last - 1];
        backFrames.RemoveRange(last - 1, 2);
        backArgs.RemoveRange(last - 1, 2);
        NGUIFrame.Show(info, arg);
    }

    public void HideCurrentFrame()
    {
        if (currentFrame != null)
        {
            currentFrame.OnHide();
            Destroy(currentFrame.gameObject);
        }
        currentFrame = null;
    }

    public void RememberFrame(NGUIFrame frame, NGUIFrameInfo info, object arg)
    {
        currentFrame = frame;
        backFrames.Add(info);
        backArgs.Add(arg);
    }

    public static void showPopUpMessage(GUIPopUpInfo info, string title, string content)
    {
        if (info.isShown)
            return;
        var popUp = info.Create<GUIPopUp>();
        popUp.SetParent(Instance.currentFrame);
        popUp.Show(content, title);
    }
}
