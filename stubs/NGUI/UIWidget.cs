// Stand-in for NGUI (UIWidget): base of the drawn widgets; nothing is rendered, a change is only flagged.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public bool changed { get; private set; }

    public void MarkAsChanged()
    {
        changed = true;
    }

    // NGUI rebuilds a changed widget's geometry here; the stand-in only clears the flag.
    public virtual void Update()
    {
        changed = false;
    }
}
