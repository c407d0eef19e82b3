/*
 * Loading screen that takes the LevelLoaderModule passed to OnShow and copies its Progress into a
 * slider every frame.
 */
using UnityEngine;

public class GUILevelLoaderFrame : NGUIFrame
{
    [SerializeField]
    UISlider progress;

    LevelLoaderModule loader;
    public override void OnShow(object arg = null)
    {
        // A null arg leaves loader null, so the bar stays at 0 and only a log line is written.
        loader = (LevelLoaderModule)arg;
        progress.sliderValue = 0;
        if (loader == null)
        {
           Debug.Log("==> Loader Frame <loader==null> !");
        }
    }

    void Update()
    {
        if (loader != null)
        {
            progress.sliderValue = loader.Progress;
            progress.ForceUpdate();
        }
   }
    }
