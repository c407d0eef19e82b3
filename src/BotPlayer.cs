/*
 * Replays a recorded race as a ghost by writing the jet ski's transform from saved frames, so
 * physics does not drive it. SetShadowData must run before CreateAvatar, because CreateAvatar
 * parses each JSON string in shadowData.savedFrames into a FrameData, in list order.
 * PlayerStartInput makes the rigidbody kinematic, notes the start time and starts C_ReadData,
 * which plays each frame once elapsed real time passes its timefromstart. When the frames run out,
 * OnReadEndedFinish returns the body to physics with a push and reports the finish;
 * ForceStopBotInput ends the replay before that point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BotPlayer : GamePlayer
{
    ShadowPlayerData shadowData;
    private float raceStartTime;
    List<FrameData> parsedRaceFrames = new List<FrameData>();

    public override void CreateAvatar(JetSkiInfo mJetInfoItem, RiderInfo mRiderInfoItem, Transform SpawnPoint)
    {
        base.CreateAvatar(mJetInfoItem, mRiderInfoItem, SpawnPoint);

        playerJetSki.GetComponent<JetSkiDynamics>().enabled = false;

        // Cleared first so that calling CreateAvatar again does not add a second copy of the
        // frames.
        parsedRaceFrames.Clear();

        foreach (string str in shadowData.savedFrames)
        {
            parsedRaceFrames.Add(LitJson.JsonMapper.ToObject<FrameData>(str));
        }
    }

    public override void PlayerStartInput()
    {
        playerJetSki.GetComponent<Boyansy3DBody>().enabled = false;
        playerJetSki.gameObject.GetComponentInChildren<RiderBody>().enabled = true;

        playerJetSki.rider.isBot = true;

        // Forces and collisions do not move a kinematic body, so only the transform writes in
        // PlayFrame move it.
        playerJetSki.GetComponent<Rigidbody>().isKinematic = true;

        // realtimeSinceStartup ignores Time.timeScale, so replay timing keeps running while the
        // game is paused or slowed.
        raceStartTime = Time.realtimeSinceStartup;

        StartCoroutine(C_ReadData());
    }

    public void SetShadowData(ShadowPlayerData data)
    {
        SetPlayerName("Shadow - " + data.RiderID.ToString());
        this.shadowData = data;

        isBotPlayer = true;
    }

    public void OnReadEndedFinish()
    {
        playerJetSki.GetComponent<Collider>().enabled = true;
        playerJetSki.gameObject.GetComponentInChildren<RiderBody>().enabled = true;

        Rigidbody rb = playerJetSki.GetComponent<Rigidbody>();
        rb.isKinematic = false;
        // Acceleration mode ignores mass, so every jet ski gets the same push of 60 along its
        // facing.
        rb.AddForce(playerJetSki.transform.forward * 60f, ForceMode.Acceleration);

        playerJetSki.GetComponent<Boyansy3DBody>().enabled = true;

        PlayerFinished(this);
    }

    FrameData GetNextFrame(FrameData _action, List<FrameData> _parsedRaceFrames)
    {
        // IndexOf compares by reference, so this only finds frames that came from
        // parsedRaceFrames; the last frame is its own next frame.
        int idx = _parsedRaceFrames.IndexOf(_action);
        // A frame that is not in the list gives -1, so the first frame is returned. With 5 frames,
        // index 4 gives Min(5, 4) = 4, so the last frame is returned.
        if (idx < _parsedRaceFrames.Count)
        {
            return _parsedRaceFrames[Mathf.Min(idx + 1, _parsedRaceFrames.Count - 1)];
        }

        return null;
    }

    void PlayFrame(FrameData action, FrameData nextAction, float smooth)
    {
        Vector3 framePos = new Vector3(action.posX, action.posY, action.posZ);
        Vector3 frameRot = new Vector3(action.rotX, action.rotY, action.rotZ);
        Vector3 nextPos = new Vector3(nextAction.posX, nextAction.posY, nextAction.posZ);
        Vector3 nextRot = new Vector3(nextAction.rotX, nextAction.rotY, nextAction.rotZ);

        // The recorded x is replaced by this player's spawn x, so only y and z follow the
        // recording.
        framePos.x = parentSpawnPoint.position.x;
        nextPos.x = parentSpawnPoint.position.x;

        Quaternion frameRotation = Quaternion.Euler(frameRot);
        Quaternion nextRotation = Quaternion.Euler(nextRot);

        playerJetSki.transform.position = framePos;
        playerJetSki.transform.rotation = frameRotation;

        // The ghost stands on this frame, then moves 2% (smooth 0.02) of the way to the next one.
        playerJetSki.transform.position = Vector3.Lerp(playerJetSki.transform.position, nextPos, smooth);
        // The rotation turns 10% of the way toward the next frame, whatever smooth is.
        playerJetSki.transform.rotation = Quaternion.Slerp(playerJetSki.transform.rotation, nextRotation, 0.1f);

    }

    IEnumerator C_ReadData()
    {
        // Frames must be in rising timefromstart order. Each yield waits one Unity frame. A frame
        // that is already due plays at once, so after a stall several frames can play in one
        // update.
        foreach (FrameData action in parsedRaceFrames)
        {
            while (action.timefromstart >= GetReplayTime())
            {
                yield return null;
            }

            FrameData nextAction = GetNextFrame(action, parsedRaceFrames);
            
                PlayFrame(action, nextAction, 0.02f);
        }

        OnReadEndedFinish();

    }

    private float GetReplayTime()
    {
        return Time.realtimeSinceStartup - raceStartTime;
    }

    public void ForceStopBotInput()
    {
        Debug.Log("Forcing stop input");
        // This stops C_ReadData too, so OnReadEndedFinish never runs and the rigidbody stays
        // kinematic.
        StopAllCoroutines();
    }
}
