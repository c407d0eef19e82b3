using UnityEngine;
using System;

public class GamePlayer : MonoBehaviour, IPlayer
{
    public static event Action<GamePlayer> OnLocalPlayerDied;

    // These two events call when local player corresponding to conditions
    public static event Action<GamePlayer> OnLocalPlayerFinished;

    // These two events call when bot corresponding to conditions
    public static event Action<GamePlayer> OnBotPlayerFinished;

    // These two events call when all player corresponding to conditions
    public static event Action<GamePlayer> OnPlayerFinished;

    // Race time of this player
    public float finishTime { get; set; }

    // Finish position relative to other players
    public int finishPosition { get; set; }

    // Last  checkpoint will be undefined

    public CheckPoint lastCheckPoint { get; set; }

    // Jetski info item
    public JetSkiInfo jetInfo { get; set; }

    // Rider info item
    public RiderInfo riderInfo { get; set; }

    // Parent spawnpoint
    public Transform parentSpawnPoint { get; set; }

    // Player JetSki 
    public JetSki playerJetSki { get; set; }

    // Player Rider
    public Rider playerRider { get { return playerJetSki.rider; } }

    // Try to get avatar from remote resourses (facebook)
    public virtual void GetAvatar()
    {
        if (isBotPlayer)
        {

        }
        else
        {
            FaceBookSocial faceBook = FindObjectOfType<FaceBookSocial>();

            if (faceBook != null && faceBook.IsLoggedIn)
            {
                faceBook.GetAvatar();
            }
        }
    }

    // Get player name

    public virtual string GetPlayerName()
    {
        return string.Empty;
    }

    // Call when this player pass checkpoint
    public virtual void OnCheckPointRide(CheckPoint p)
    {

    }

    // Create and apply ragdoll PREFAB
    public virtual void CreateRagdoll(JetSki jet)
    {
        // Only the local player's own jet makes a ragdoll and raises the died event; bots' jets
        // are ignored.
        if (jet == playerJetSki && !isBotPlayer) // If death object is this player's own jet
        {
            GameObject riderRagdoll = riderInfo.Create("Ragdoll", jet.rider.GetMountPoint().position, jet.rider.GetMountPoint().rotation);

            riderRagdoll.GetComponent<RiderRagdoll>().AddForce(jet.transform.up * 40f, ForceMode.Impulse);

            // Ragdoll and jet both live 5 seconds; Ride's respawn waits for the jet's removal.
            Destroy(riderRagdoll.gameObject, 5f);

            jet.rider.Die();

            Destroy(jet.gameObject, 5f);

            // Invoked without a null check, so it throws if nothing has subscribed.
            OnLocalPlayerDied(this);
        }
        else
        {

        }
    }

    // Call when players step on the checkpoint
    public virtual void OnCheckPoint(JetSki jet, CheckPoint checkPoint)
    {
        // Bot jets never update checkpoints or reach OnCheckPointRide.
        if (jet.rider.isBot)
            return;

        if (jet == playerJetSki)
        {

            if (lastCheckPoint == null)
            {
                lastCheckPoint = checkPoint;
            }
            else
            {
                // Keeps the furthest checkpoint along z, so going back through an earlier one does
                // not move the respawn point back.
                if (lastCheckPoint.transform.position.z <= checkPoint.transform.position.z)
                {
                    // Updating the last checkpoint
                    lastCheckPoint = checkPoint;
                }
            }
        }

        OnCheckPointRide(checkPoint);
    }

    // Call when player step on the finish point
    public void PlayerFinished(GamePlayer finishedPlayer)
    {

        if (!finishedPlayer.isBotPlayer)
        {
            // These events are invoked without null checks and throw when there are no
            // subscribers.
            OnLocalPlayerFinished(finishedPlayer);
        }
        else
        {
            OnBotPlayerFinished(finishedPlayer);
        }

        OnPlayerFinished(finishedPlayer);
    }

    void OnFinishPoint(JetSki jet, CheckPoint arg2)
    {

        // Every GamePlayer receives every finish event, so this filter makes only the local player
        // finish itself here.
        if (jet == playerJetSki && !isBotPlayer)
        {
            PlayerFinished(this);
        }
    }

    // Call when players step on the start point for the second time
    public virtual void OnStartPassedPlayer()
    {

    }

    void OnStartPassed(JetSki arg1, CheckPoint arg2)
    {
        OnStartPassedPlayer();
    }

    void OnEnable()
    {
        JetSki.onPlayerDied += CreateRagdoll;
        CheckPoint.onCheckPointPass += OnCheckPoint;            // when any player pass any checkpoint (include local player)
        CheckPoint.onGameFinish += OnFinishPoint;               // when any player step on finish point (include local player)
        CheckPoint.onGameStarted += OnStartPassed;              // when any players  pass start point secound time  (include local player)
    }

    // Start input method
    public virtual void PlayerStartInput()
    {

    }

    void OnDisable()
    {
        JetSki.onPlayerDied -= CreateRagdoll;
        CheckPoint.onCheckPointPass -= OnCheckPoint;
        CheckPoint.onGameFinish -= OnFinishPoint;
        CheckPoint.onGameStarted -= OnStartPassed;
    }


    public bool isBotPlayer { get; set; }

    // Game Player name
    public string GamePlayerName { get; set; }
    // Set name
    public void SetPlayerName(string playerName)
    {
        GamePlayerName = playerName;
    }

    public string PlayerName()
    {
        return GamePlayerName;
    }

    public virtual string PlayerSerialedProfileData()
    {
        return string.Empty;
    }

    public virtual void CreateAvatar(JetSkiInfo mJetInfoItem, RiderInfo mRiderInfoItem, Transform SpawnPoint)
    {

        riderInfo = mRiderInfoItem;

        jetInfo = mJetInfoItem;

        parentSpawnPoint = SpawnPoint;

        Vector3 spawnPos = parentSpawnPoint.position;

        // A respawned avatar keeps its spawn x and y but takes the last checkpoint's z.
        if (lastCheckPoint != null)
        {
            spawnPos.z = lastCheckPoint.transform.position.z;
        }

        GameObject jet = mJetInfoItem.Create().gameObject;
        jet.transform.parent = transform;

        jet.transform.position = spawnPos;

        // Get info from JetSki (JetSki script must be attached to model)
        playerJetSki = jet.GetComponent<JetSki>();

        //Instatiate rider prefab
        playerJetSki.rider.SetRider(mRiderInfoItem);

        playerJetSki.rider.jetSki = playerJetSki;

    }

}
