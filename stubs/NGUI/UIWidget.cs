// Stand-in for NGUI (UIWidget): base of the drawn widgets; nothing is rendered, so a change needs no rebuild.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public void MarkAsChanged()
    {
    }

    public virtual void Update()
    {
    }
}
