/*
 * A list row for one story-line level. UpdateItem shows the level ID, the race time, and the
 * completed and locked markers. G_Select forwards the level to the GUILevelSelectionFrame among
 * its parents.
 */
using UnityEngine;
using System;

public class GUIStoryLineLevelListItem : GUIListItem
{

    [SerializeField]
    UILabel description;

    [SerializeField]
    GameObject lockRoot;

    [SerializeField]
    GameObject completedRoot;

    [SerializeField]
    UILabel timeLabel;


    StoryLineLevelInfo storyLineLevelInfo;

    public static event Action<StoryLineLevelInfo> onLevelSelect;
    public override void UpdateItem(object obj)
    {
        storyLineLevelInfo = (StoryLineLevelInfo)obj;

        description.text = storyLineLevelInfo.ID.ToString();

        TimeSpan ts = TimeSpan.FromSeconds(storyLineLevelInfo.raceTime);

        // Uses only the minute and second components. For example, 125 seconds shows "2m 5s", and
        // 3725 seconds also shows "2m 5s" because the hour is dropped.
        timeLabel.text = string.Format("{0}m {1}s", ts.Minutes.ToString(), ts.Seconds.ToString());

        completedRoot.SetActive(storyLineLevelInfo.IsCompleted());
        lockRoot.SetActive(storyLineLevelInfo.isLocked);
    }

    public void G_Select()
    {
        GUILevelSelectionFrame frm = GetComponentInParent<GUILevelSelectionFrame>();
        frm.OnLevelSelected(storyLineLevelInfo);
    }

}
