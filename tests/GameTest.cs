using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test gets a fresh engine, the host's content and a PlayerPrefs file of its own.
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.GetTempFileName();

    protected GameTest()
    {
        File.Delete(prefs);
        Engine.Reset(prefs);
        Content.Register();
    }

    public void Dispose()
    {
        Engine.Reset(null);
        File.Delete(prefs);
    }

    protected void StartGame()
    {
        Application.LoadLevel(0);
        Engine.Run(5);
    }

    // Quits and starts the game again on the same PlayerPrefs file.
    protected void Restart()
    {
        Engine.Quit();
        Engine.Reset(prefs);
        Content.Register();
        StartGame();
    }

    protected static NGUIFrame Frame
    {
        get { return GUIHelperBasic.Instance.currentFrame; }
    }

    // Sends the message NGUI would send to the first T under the current frame, then runs two frames.
    protected static void Click<T>(string message, object arg = null) where T : Component
    {
        Frame.GetComponentInChildren<T>().SendMessage(message, arg);
        Engine.Run(2);
    }

    protected static string Text(Component root, string child)
    {
        return root.transform.Find(child).GetComponent<UILabel>().text;
    }

    protected static GameObject Child(Component root, string child)
    {
        return root.GetComponentsInChildren<Transform>(true).First(t => t.name == child).gameObject;
    }

    // Loads the level from the main menu as the player does: G_Play, the pack, the level.
    protected static void OpenLevel()
    {
        Click<GUIMainMenuFrame>("G_Play");
        Click<GUILevelPackListItem>("G_Select");
        Click<GUIStoryLineLevelListItem>("G_Select");
        Engine.RunUntil(() => Application.loadedLevelName == Content.Level.name);
        Engine.Run(1);
    }

    // Runs the countdown, then moves the local jet through every gate as physics would report it.
    protected static Ride RaceToFinish()
    {
        var ride = Object.FindObjectOfType<Ride>();
        Engine.RunUntil(() => ride.isStarted);
        var jet = ride.GetLocalPlayer().playerJetSki;
        foreach (var gate in Object.FindObjectsOfType<CheckPoint>().OrderBy(c => c.transform.position.z))
        {
            jet.transform.position = gate.transform.position;
            Engine.Run(1);
            gate.SendMessage("OnTriggerEnter", jet.GetComponent<Collider>());
        }
        Engine.Run(2);
        return ride;
    }
}
