/*
 * A serializable record of one ghost race. Each savedFrames entry is a JSON FrameData that
 * BotPlayer parses in order. New records start with rider 0, "J1", "Adam" and no frames.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ShadowPlayerData
{
    public int RiderID;
    public string jetData;
    public string riderData;
    public List<string> savedFrames;

    public ShadowPlayerData()
    {
        RiderID = 0;
        jetData = "J1";
        riderData = "Adam";
        savedFrames = new List<string>();
    }
}
