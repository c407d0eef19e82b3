// Stand-in for NGUI (UISlider): a 0..1 value; nothing is drawn.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    [SerializeField]
    float rawValue = 1f;

    public float sliderValue
    {
        get { return rawValue; }
        set { rawValue = Mathf.Clamp01(value); }
    }

    // NGUI redraws the foreground bar here; there is no bar to draw.
    public void ForceUpdate()
    {
    }
}
