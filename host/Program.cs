// The start: does Unity's part for the game, loading scene 0 and playing a short session, printing each screen.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

static class Program
{
    static void Main()
    {
        var prefs = Path.Combine(Path.GetTempPath(), "host.prefs");
        File.Delete(prefs);
        Engine.Reset(prefs);
        Content.Register();
        Application.LoadLevel(0);
        Engine.Run(5);
        Show("Scene " + Application.loadedLevelName);

        Click<GUIMainMenuFrame>("G_ShareScreenView");
        Click<GUISocialFrame>("G_LoginFacebook");
        Engine.Run(3);
        Show("G_ShareScreenView, G_LoginFacebook: signed in as " + FaceBookSocial.Instance.userName);
        Click<GUIFrameBackButton>("G_InstantBack");
        Show("G_InstantBack");
        Click<GUIMainMenuFrame>("G_Play");
        Show("G_Play: the level packs");
        Click<GUILevelPackListItem>("G_Select");
        Show("Pack selected: its levels");
        Click<GUIStoryLineLevelListItem>("G_Select");
        Show("Level selected (fuel " + Content.Fuel.resourceAmount + " left)");
        Engine.RunUntil(() => Application.loadedLevelName == Content.Level.name);
        Engine.Run(1);
        Show("Scene " + Application.loadedLevelName);

        var water = Object.FindObjectOfType<Water3DObj>();
        foreach (var jet in Object.FindObjectsOfType<JetSki>())
        {
            water.SendMessage("OnTriggerEnter", jet.GetComponent<Collider>());
        }
        var ride = Object.FindObjectOfType<Ride>();
        var timer = Object.FindObjectsOfType<UILabel>().First(l => l.name == "labelTimer");
        string shown = null;
        Engine.RunUntil(() =>
        {
            if (timer.text != shown)
            {
                Console.WriteLine("  countdown: " + (shown = timer.text));
            }
            return ride.isStarted;
        });
        Console.WriteLine("  race started");

        var local = ride.GetLocalPlayer().playerJetSki;
        var ghost = ride.GetOtherPlayers()[0];
        var progress = Object.FindObjectsOfType<UISlider>().First(s => s.name == "progressBar");
        float start = Time.time;
        Input.SetKey(KeyCode.UpArrow, true);
        foreach (var gate in Object.FindObjectsOfType<CheckPoint>().OrderBy(c => c.transform.position.z))
        {
            float z = gate.transform.position.z;
            Engine.RunUntil(() => local.transform.position.z >= z, 3000);
            Console.WriteLine("  {0,5:0.00}s  jet z {1,5:0.0} y {2,5:0.00} speed {3,4:0.0}  ghost z {4,5:0.0}  progress {5:0.00}  -> gate {6}",
                Time.time - start, local.transform.position.z, local.transform.position.y,
                local.GetComponent<Rigidbody>().velocity.magnitude, ghost.playerJetSki.transform.position.z, progress.sliderValue, gate.name);
            gate.SendMessage("OnTriggerEnter", local.GetComponent<Collider>());
        }
        Input.SetKey(KeyCode.UpArrow, false);
        Engine.Run(2);
        Show("Finish");
        var rows = Frame().GetComponentsInChildren<GUIFinishedPlayerListItem>();
        for (int i = 0; i < rows.Length; i++)
        {
            Console.WriteLine("  {0}. {1,-12} {2}", i + 1, Text(rows[i], "playerName"), Text(rows[i], "time"));
        }

        Click<GUIFinishFrame>("G_TakeRewards");
        Console.WriteLine("  rewards taken: money {0}, rating {1}", Content.Money.resourceAmount, Content.Rating.resourceAmount);
        Click<GUIFrameSceneBackButton>("G_BackToScene");
        Show("G_BackToScene");
        Engine.RunUntil(() => Application.loadedLevelName == Content.MainScene);
        Engine.Run(5);
        Show("Scene " + Application.loadedLevelName);
        Click<GUITopPanelContext>("G_DisplayProfile");
        Show("G_DisplayProfile");
        Engine.Quit();
    }

    static NGUIFrame Frame()
    {
        return GUIHelperBasic.Instance.currentFrame;
    }

    static void Click<T>(string message) where T : Component
    {
        Frame().GetComponentInChildren<T>().SendMessage(message);
        Engine.Run(2);
    }

    static string Text(Component c, string child)
    {
        return c.transform.Find(child).GetComponent<UILabel>().text;
    }

    static void Show(string step)
    {
        var f = Frame();
        var texts = f.GetComponentsInChildren<UILabel>().Where(l => l.text != "").Select(l => l.name + " \"" + l.text + "\"")
            .Concat(f.GetComponentsInChildren<UISlider>().Select(s => s.name + " " + s.sliderValue.ToString("0.00")))
            .Concat(f.GetComponentsInChildren<Transform>().Where(t => t.childCount == 0 && t.GetComponents<Component>().Length == 1).Select(t => "[" + t.name + "]"));
        Console.WriteLine("[{0}] {1}: {2}", step, f.GetType().Name, string.Join(", ", texts));
    }
}
