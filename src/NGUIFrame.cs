using UnityEngine;

/// <summary>
/// Base of the screens. Show replaces the current frame with one created from its info under the GUI root.
/// </summary>
public class NGUIFrame : MonoBehaviour
{
    public virtual void OnShow(object arg = null)
    {
    }

    public virtual void OnHide()
    {
    }

    public static void Show(NGUIFrameInfo info)
    {
        Show(info, null);
    }

    public static void Show(NGUIFrameInfo info, object arg)
    {
        var root = GUIHelperBasic.Instance;
        root.HideCurrentFrame();
        var frame = info.Create<NGUIFrame>();
        frame.transform.parent = root.transform;
        root.RememberFrame(frame, info, arg);
        frame.OnShow(arg);
        foreach (var context in frame.GetComponentsInChildren<GUIContextFrame>())
        {
            context.parentFrame = frame;
            context.OnShow(arg);
        }
    }
}
