/*
 * Immediate-mode debug menu for picking the rider and jet ski and starting a test level. Start
 * caches the rider and jet ski records from DB and the scene's PlayerCustomisation. OnGUI then
 * draws one of three screens, chosen by currentMode. The main menu switches the mode and tells the
 * customisation which part is being edited. Each bar lists that customisation's options as buttons
 * that apply the pick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DebugCustomiationGUI : MonoBehaviour 
{           
    [SerializeField]
    StoryLineLevelInfo testLevel;
        
	IEnumerable<RiderInfo> ridersInfo;

    IEnumerable<JetSkiInfo> jetsInfo;

    PlayerCustomisation customization;
    /// <summary>
    /// Scroll offset shared by both bars, kept across frames because immediate-mode GUI rebuilds
    /// everything each frame.
    /// </summary>
    Vector2 barScroll = Vector2.zero;
    GameMenuMode currentMode;

    public enum GameMenuMode
    {
        MainMenu,
        RiderCustomisation,
        JetCustomsation
    }    
    
	void Start () 
    {
	    ridersInfo = DB.GetDBItems<RiderInfo>();
        jetsInfo = DB.GetDBItems<JetSkiInfo>();
        customization = FindObjectOfType<PlayerCustomisation>();
    }

    void JetCustomsationMenu()
    {
        var currJets = this.customization.JetSkies;

        // The two bars sit one pixel apart in height and share barScroll, so switching keeps the
        // scroll offset.
        GUILayout.BeginArea(new Rect(10f, Screen.height - 75, Screen.width - 10, 70f));
        barScroll = GUILayout.BeginScrollView(barScroll);
        GUILayout.BeginHorizontal();
        foreach (var jet in currJets)
        {
            // Each option is a 64 by 64 button labelled with its object name, and a click applies
            // it at once.
            var pressed = GUILayout.Button(jet.name, GUILayout.Width(64), GUILayout.Height(64));
            if (pressed == true)
            {
                this.customization.SetJetSki(jet);
            }
        }
        GUILayout.EndHorizontal();
        GUILayout.EndScrollView();
        GUILayout.EndArea();
    }

    void RiderCustomisationMenu()
    {
        var currRiders = this.customization.Riders;

        GUILayout.BeginArea(new Rect(10f, Screen.height - 74, Screen.width - 10, 70f));      
        barScroll = GUILayout.BeginScrollView(barScroll);
            GUILayout.BeginHorizontal();
            foreach (var rider in currRiders)
            {
                var pressed = GUILayout.Button(rider.name, GUILayout.Width(64), GUILayout.Height(64));
                if (pressed == true)
                {
                    this.customization.SetRider(rider);
                }
            }
            GUILayout.EndHorizontal();
        GUILayout.EndScrollView();
        GUILayout.EndArea();
    }

    void DisplayMainMenu()
    {
        var riderButtonPressed = GUILayout.Button("Customize Rider");
        var jetButtonPressed = GUILayout.Button("Customize JetSki");
        // All three buttons are drawn before any press is handled, so the layout stays the same on
        // the frame of a click.
        var playButtonPressed = GUILayout.Button("Play Game");


        if (riderButtonPressed == true)
        {
            customization.CustomizeRider();
            this.currentMode = GameMenuMode.RiderCustomisation;
        }

        if (jetButtonPressed == true)
        {
            customization.CustomizeJetSki();
            this.currentMode = GameMenuMode.JetCustomsation;
        }

        if (playButtonPressed == true)
        {
            // skipCheck loads the test level's scene directly, bypassing the unlock and durability
            // checks in PlayLevel.
            testLevel.PlayLevel(skipCheck: true);
        }
    }

    void OnGUI()
    {
        if (currentMode == GameMenuMode.MainMenu)
            DisplayMainMenu();
        else if (currentMode == GameMenuMode.RiderCustomisation)
            RiderCustomisationMenu();
        else
            JetCustomsationMenu();
    }


}
