/*
 * Runs a single race: when the game modules finish loading it tears down any previous players,
 * builds the local player from the user profile and shadow bots from per-level JSON resources,
 * then counts down and enables driving. GamePlayer's static finish and death events flow in here.
 * Finish events record times and build the ordered finishedPlayers list. Once that list holds
 * every player, the results frame is shown and the level is completed or a loss is announced. A
 * death starts a coroutine that waits for the destroyed jet to disappear and then rebuilds the
 * local avatar.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using UnityEngine;
using GameAnalyticsSDK;

public class Ride : MonoBehaviour
{
    /// <summary>
    /// Copied into timer by StartNewGame; C_WaitStartRace waits one second per unit, so 5 gives
    /// about five seconds of countdown, and 0 or less starts the race on the coroutine's first
    /// step.
    /// </summary>
    public int secondsToStart = 5;

    [SerializeField] NGUIFrameInfo finishFrame;

    /// <summary>
    /// Players in the order they were recorded as finished; when the local player is added, its
    /// place in this list becomes its finishPosition.
    /// </summary>
    List<GamePlayer> finishedPlayers = new List<GamePlayer>();
    List<GamePlayer> otherPlayers = new List<GamePlayer>();

    /// <summary>
    /// Set by RideStart; finish times are Time.time minus this value, so they measure from the end
    /// of the countdown.
    /// </summary>
    float startTime;
    float localPlayerTime;

    // Is game race was started
    public bool isStarted;

    // Unit is finished or not
    public bool isFinished;

    public static event Action onRaceTimerTick;
    public static event Action<GamePlayer, List<GamePlayer>> onPlayersCreated;
    public static event Action onRaceStart;
    public static event Action<List<GamePlayer>> onRaceFinish;

    public static event Action<GamePlayer> onLocalPlayerWin;
    public static event Action<GamePlayer> onLocalPlayerLost;

    RideCamera rideCamera;

    [SerializeField]
    private CheckPoint lastCheckPoint = null;

    GamePlayer localPlayer;

    public GamePlayer GetLocalPlayer()
    {
        return localPlayer;
    }

    public List<GamePlayer> GetOtherPlayers()
    {
        return otherPlayers;
    }

    public bool isLocalPlayerWinner()
    {
        return localPlayer.finishPosition == 1;
    }

    /// <summary>
    /// GamePlayer.PlayerFinished raises the bot or local event before OnPlayerFinished, so
    /// finishTime is already stored when OnPlayerFinished reads it for the level record.
    /// </summary>
    private void OnBotFinished(GamePlayer obj)
    {
        obj.finishTime = Time.time - startTime;
    }

    private void OnLocalPlayerFinished(GamePlayer obj)
    {
        obj.finishTime = Time.time - startTime;
    }

    [SerializeField]
    private bool isProfileLoaded = false;

    /// <summary>
    /// Builds the result order and ends the race once every player is listed. A local finish ends
    /// it at once: the local player takes the next position and all unfinished bots are appended
    /// after it. Example with two bots where bot A already finished: the list is [A], the local
    /// player makes it [A, local] with position 2, bot B is appended, and the count of 3 matches
    /// two bots plus one, so the results are shown.
    /// </summary>
    private void OnPlayerFinished(GamePlayer obj)
    {
        CheckPoint FinishPoint;

        int playersCount = 0;

        if (!obj.isBotPlayer)
        {
            finishedPlayers.Add(obj);
            obj.finishPosition = finishedPlayers.Count;

            FinishPoint = UnityEngine.Object.FindObjectsOfType<CheckPoint>().Where(t => t.IsFinish).First();

            for (int i = 0; i < otherPlayers.Count; i++)
            {
                GamePlayer player = otherPlayers[i];

                if (!finishedPlayers.Contains(player))
                    finishedPlayers.Add(player);
            }
        }
        else
        {

            if (!finishedPlayers.Contains(obj))
                finishedPlayers.Add(obj);

        }

        // Bots plus the single local player; the race only ends when the list reaches this size.
        playersCount = otherPlayers.Count + 1;

        // A bot that already finished is not listed again when OnNeedStopRace feeds it back in.
        if (finishedPlayers.Count == playersCount)
        {

            if (onRaceFinish != null)
            {
                onRaceFinish(finishedPlayers);
            }

            NGUIFrame.Show(finishFrame, DB.ConvertToArray(finishedPlayers)); // start here to display racing state

            // Turns the local jet's JetSkiDynamics off again, the same state it had during the
            // countdown.
            localPlayer.playerJetSki.GetComponent<JetSkiDynamics>().enabled = false;



            // Only first place completes the level, storing the race time in the level info; the
            // level pack is completed too when it reports itself completed.
            if (localPlayer.finishPosition == 1)
            {
                StoryLineLevelInfo info = StoryLineLevelInfo.GetCurrentLevel();
                info.raceTime = localPlayer.finishTime;

                info.Complete();

                StoryLineLevelPackInfo parent = info.GetParentLevelPack();

                if (parent.IsCompleted())
                {
                    parent.Complete();
                }

                if (onLocalPlayerWin != null)
                {
                    onLocalPlayerWin(localPlayer);
                }
            }

            else if (onLocalPlayerLost != null)
            {
                onLocalPlayerLost(localPlayer);
            }

        }
    }

    /// <summary>
    /// The race is started from the module-loaded event rather than from Start, which is empty; the
    /// debug log is reset for each new game.
    /// </summary>
    void OnUserProfileReady()
    {
        logs = new List<string>();
        StartNewGame();
    }

    void OnPlayerDataLoaded()
    {
        isProfileLoaded = true;
    }

    /// <summary>
    /// With cont false every bot is reported as finished first and the local player last, so the
    /// local player gets the last position. Example with two bots and nobody finished: the list
    /// becomes [bot 0, bot 1, local], local gets position 3 and the loss event fires. With cont
    /// true nothing happens.
    /// </summary>
    public void OnNeedStopRace(bool cont) // Finish race for local player & bots 
    {
        if (cont)
        {

        }
        else
        {

            for (int i = 0; i < otherPlayers.Count; i++)
            {
                GamePlayer player = otherPlayers[i];
                OnPlayerFinished(player);
            }

            OnPlayerFinished(localPlayer);
        }
    }

    /// <summary>
    /// Marks the race as stopped and finished and gives the local player third place with zero
    /// time, so isLocalPlayerWinner returns false.
    /// </summary>
    void ForceLoost()
    {
        isStarted = false;
        isFinished = true;

        localPlayer.finishTime = 0f;
        localPlayer.finishPosition = 3;
    }

    void OnEnable()
    {
        GameModules.onGameModulesLoaded += OnUserProfileReady;
        UserProfile.OnUserProfileLoaded += OnPlayerDataLoaded;

        GamePlayer.OnBotPlayerFinished += OnBotFinished;

        GamePlayer.OnLocalPlayerFinished += OnLocalPlayerFinished;

        GamePlayer.OnPlayerFinished += OnPlayerFinished;

        GamePlayer.OnLocalPlayerDied += Respawn;
    }

    void OnDisable()
    {
        GameModules.onGameModulesLoaded -= OnUserProfileReady;
        UserProfile.OnUserProfileLoaded -= OnPlayerDataLoaded;

        GamePlayer.OnLocalPlayerDied -= Respawn;

        GamePlayer.OnBotPlayerFinished -= OnBotFinished;

        GamePlayer.OnLocalPlayerFinished -= OnLocalPlayerFinished;

        GamePlayer.OnPlayerFinished -= OnPlayerFinished;
    }

    /// <summary>
    /// The coroutine waits for the dead jet, which GamePlayer.CreateRagdoll destroys after five
    /// seconds.
    /// </summary>
    void Respawn(GamePlayer player) // When local player is die
    {
        StartCoroutine("C_WaitRespawn", player);
    }

    void RespawnLocalPlayer(GamePlayer player) // Respawn Current Player
    {
        CreateLocalPlayer(false);

    }

    IEnumerator C_WaitRespawn(GamePlayer player) // WaitRespawn Coroutine
    {
        // A destroyed Unity object compares equal to null, so the loop ends once Destroy has taken
        // effect on the jet.
        while (player.playerJetSki != null)
        {
            yield return null;
        }

        RespawnLocalPlayer(player);

        yield return null;
    }

    /// <summary>
    /// Builds bot id from its JSON resource and places it at spawn point id + 1. If the resource is
    /// missing or the mapped data is null, the bot is skipped and nothing is added to otherPlayers,
    /// so the race then ends with fewer players.
    /// </summary>
    void CreateShadowPlayer(int id) // Player id, spawn point 0 belongs to the local player
    {
        SpawnPoint[] allSpawnPoints = FindObjectsOfType<SpawnPoint>();
        Transform spPoint = allSpawnPoints[id + 1].transform;

        // Level name, then @Shadow, then the id: level Beach with id 0 loads Beach@Shadow0.
        String shadowPlayerJsonResourceName = string.Format(Application.loadedLevelName + "@Shadow{0}", id);

        TextAsset stringShadowPlayerData = Resources.Load(shadowPlayerJsonResourceName) as TextAsset;
        if (stringShadowPlayerData == null)
        {
            UnityEngine.Debug.Log("No shadow data loaded!");
            return;
        }

        ShadowPlayerData shadowPlayerData = LitJson.JsonMapper.ToObject<ShadowPlayerData>(stringShadowPlayerData.text);

        if (shadowPlayerData != null)
        {
            /// Initialize shadow player
            GameObject botPlayerObject = new GameObject(shadowPlayerData.RiderID.ToString() + "@Shadow");
            botPlayerObject.transform.parent = transform;
            BotPlayer player = botPlayerObject.AddComponent<BotPlayer>();
            player.SetShadowData(shadowPlayerData);

            /// parse data to create model etc.
            JetSkiInfo jet = DB.GetDBItem(shadowPlayerData.jetData) as JetSkiInfo;
            RiderInfo rider = DB.GetDBItem(shadowPlayerData.riderData) as RiderInfo;

            /// add player
            player.CreateAvatar(jet, rider, spPoint);
            otherPlayers.Add(player);
        }
        else
        {
            UnityEngine.Debug.LogWarning("Error in shadow data for " + shadowPlayerJsonResourceName);
        }
    }

    /// <summary>
    /// With isOnStart true the avatar is created with JetSkiDynamics disabled so it waits for
    /// RideStart; with false, as on respawn, it can move at once. An existing localPlayer is
    /// reused, so a respawn keeps the same player object and its lastCheckPoint, which
    /// GamePlayer.CreateAvatar uses for the spawn z.
    /// </summary>
    void CreateLocalPlayer(bool isOnStart) // isOnStart is true when this is a start position
    {

        // This also ends C_WaitStartRace if the countdown is still running, and any pending
        // respawn wait.
        StopAllCoroutines();

        Vector3 positionOfSpawn = Vector3.zero;

        SpawnPoint[] allSpawnPoints = FindObjectsOfType<SpawnPoint>();

        if (allSpawnPoints.Length > 0)
        {
            positionOfSpawn = allSpawnPoints[0].transform.position;
        }

        if (lastCheckPoint != null && !isOnStart)
        {
            positionOfSpawn.z = lastCheckPoint.transform.position.z;
        }

        UserProfile user = FindObjectOfType<UserProfile>();

        WriteDebug("Reading data from profile ...");

        if (user != null)
        {
            if (localPlayer == null)
            {
                GameObject playerObject = new GameObject(user.playerName);
                playerObject.transform.parent = transform;
                RidePlayer player = playerObject.AddComponent<RidePlayer>();
                localPlayer = player;
            }

            JetSkiInfo jetInfo = user.JetData;

            if (jetInfo == null)
            {
                WriteDebug("Error : UserProfile JetInfo is NULL ...");
            }

            RiderInfo riderInfo = user.RiderData;

            if (riderInfo == null)
            {
                WriteDebug("Error : UserProfile RiderInfo is NULL ...");
            }

            WriteDebug("Starting player Avatar creation...");

            localPlayer.CreateAvatar(user.JetData, user.RiderData, allSpawnPoints[0].transform);

            string eventID = string.Format("avatar created {0}/{1}", user.JetData.name, user.RiderData.name);

            GameAnalytics.NewDesignEvent(eventID);

            if (isOnStart)
            {
                GameAnalytics.NewDesignEvent("Create player on start");

                WriteDebug("Player On Start...");

                localPlayer.playerJetSki.GetComponent<JetSkiDynamics>().enabled = false;

            }

            rideCamera.SetTarget(localPlayer.playerJetSki.transform);
            rideCamera.distFromTarget = 3f;

        }

        else
        {
            WriteDebug("Error : UserProfile instance is NULL ...");
        }
    }

    /// <summary>
    /// Called by the countdown when timer reaches zero; it raises onRaceStart, records startTime,
    /// enables the local jet's dynamics and asks every bot to start its input.
    /// </summary>
    void RideStart() // Timer ends and race starts
    {

        if (onRaceStart != null)
        {
            onRaceStart();
        }

        isStarted = true;
        startTime = Time.time;
        isFinished = false;

        StopCoroutine("C_WaitStartRace");


        if (localPlayer != null)
        {
            localPlayer.playerJetSki.GetComponent<JetSkiDynamics>().enabled = true;
        }

        else
            Debug.LogWarning(">> Ride.cs - localPlayer is NULL");

        otherPlayers.ForEach(p =>
            {
                p.PlayerStartInput();
            });

    }

    int timer = 0;

    /// <summary>
    /// Each pass waits one second, decrements timer and raises onRaceTimerTick, so secondsToStart 3
    /// gives three ticks before RideStart.
    /// </summary>
    IEnumerator C_WaitStartRace() // Wait  before race starts
    {

        while (timer > 0)
        {
            yield return new WaitForSeconds(1f);

            --timer;

            if (onRaceTimerTick != null)
            {
                onRaceTimerTick();
            }

            yield return null;
        }

        RideStart();

        yield return null;
    }

    void Start()
    {
    }

    [SerializeField]
    bool useDebugMessages = true;

    Vector2 logScroll = Vector2.zero;

    List<string> logs = new List<string>();

	/// <summary>
	/// Keeps a short log for OnGUI: the list is emptied when it already holds more than 20 entries,
	/// so at 21 entries the next message leaves only 1.
	/// </summary>
	void WriteDebug (string message)
	{
        if (logs.Count > 20)
        {
            logs.Clear();
        }

        logs.Add("Ride >> " + message);
	}

    /// <summary>
    /// Destroys any previous bots and local player, resets the finish list and checkpoint, creates
    /// the local player frozen at the start and then the bots, and starts the countdown from
    /// secondsToStart.
    /// </summary>
    void StartNewGame() // Restart Race
    {
		

        rideCamera = FindObjectOfType<RideCamera>();

        if (rideCamera == null)
        {
            WriteDebug("Ride Camera Is Null");
        }

        if (otherPlayers.Count > 0)
        {
            foreach (GamePlayer bot in otherPlayers)
            {
                Destroy(bot.gameObject);
            }

            otherPlayers.Clear();
        }

        // Clear Local Player
        if (localPlayer != null)
        {
            Destroy(localPlayer.gameObject);
            localPlayer = null;
        }

        finishedPlayers.Clear();
        lastCheckPoint = null;

        // Create new players
        CreateLocalPlayer(true);
        CreateOtherPlayers();

        finishedPlayers.Clear();

        WriteDebug("C_WaitStartRace - Started");

        timer = secondsToStart;

        StartCoroutine("C_WaitStartRace");
    }

    public virtual void CreateOtherPlayers()
    {
        StoryLineLevelInfo currentLevel = DB.GetDBItem(Application.loadedLevelName) as StoryLineLevelInfo;


        if (currentLevel == null)
        {
            WriteDebug("Loaded level item is Null");
            return;
        }


        // Bot ids run from 0 to MaxBots - 1, each mapping to its own shadow resource and spawn
        // point.
        for (int i = 0; i < currentLevel.MaxBots; i++)
        {
            WriteDebug("CreateShadowPlayer №" + i.ToString());

            CreateShadowPlayer(i);
        }
    }

    /// <summary>
    /// Shows the WriteDebug log in a scrollable box while useDebugMessages is on.
    /// </summary>
    void OnGUI()
    {
		if (useDebugMessages)
		{

        logScroll = GUILayout.BeginScrollView(logScroll);

        foreach (string message in logs)
        {
            GUILayout.Label("FaceBookSocial >> " + message, "box");
        }

        GUILayout.EndScrollView();
			
		}
    }

}
