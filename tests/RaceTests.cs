/*
 * Exercises a jet-ski race end to end through the harness inherited from GameTest. StartGame and
 * OpenLevel load the level, Wet fakes the water trigger so jets count as floating, and Engine
 * steps frames or seconds while assertions read scene objects found by type or name. Most tests
 * begin with StartRace, which waits out the countdown and returns the Ride holding the local and
 * ghost players. Later tests drive input through Input.SetKey or SendMessage on touch buttons and
 * colliders, then cover finishing, rewards, level loading, music, level chunks, stopping a race
 * and losing to the ghost.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

public class RaceTests : GameTest
{
    // Reports every jet inside the level's water, as the trigger would.
    static void Wet(bool enter = true)
    {
        var water = Object.FindObjectOfType<Water3DObj>();
        foreach (var jet in Object.FindObjectsOfType<JetSki>())
        {
            water.SendMessage(enter ? "OnTriggerEnter" : "OnTriggerExit", jet.GetComponent<Collider>());
        }
    }

    /// <summary>
    /// Shared setup for tests that only need a running race: loads the level, puts every jet in
    /// water, then steps frames until the countdown sets isStarted, so the local jet is already
    /// released when the Ride is returned.
    /// </summary>
    Ride StartRace()
    {
        StartGame();
        OpenLevel();
        Wet();
        var ride = Object.FindObjectOfType<Ride>();
        Engine.RunUntil(() => ride.isStarted);
        return ride;
    }

    /// <summary>
    /// Returns the first component of type T whose GameObject name matches; First throws when none
    /// does, so a missing UI element fails the test at the lookup.
    /// </summary>
    static T Find<T>(string name) where T : Component
    {
        return Object.FindObjectsOfType<T>().First(c => c.name == name);
    }

    /// <summary>
    /// True when any playing AudioSource holds a clip with that name; the null check skips sources
    /// that have no clip.
    /// </summary>
    static bool Sounding(string clip)
    {
        return Object.FindObjectsOfType<AudioSource>().Any(s => s.isPlaying && s.clip != null && s.clip.name == clip);
    }

    /// <summary>
    /// Checks the players built before the countdown ends: the local Player uses the content jet
    /// and rider at x 0, z 0, and a single BotPlayer ghost named Shadow - 1 starts at x 4.
    /// </summary>
    [Fact]
    public void RaceStart_BuildsPlayersCountsDownThenReleasesJetAndGhost()
    {
        StartGame();
        OpenLevel();
        Wet();
        var ride = Object.FindObjectOfType<Ride>();
        var local = ride.GetLocalPlayer();
        var jet = local.playerJetSki;
        Assert.Equal("Player", local.name);
        Assert.Same(Content.Jet, local.jetInfo);
        Assert.Same(Content.Rider, local.riderInfo);
        Assert.Same(Content.Jet, jet.GetComponent<GameItemResource>().GetItem());
        Assert.Equal(0f, jet.transform.position.x);
        Assert.Equal(0f, jet.transform.position.z);
        var ghost = Assert.Single(ride.GetOtherPlayers());
        Assert.IsType<BotPlayer>(ghost);
        Assert.Equal("Shadow - 1", ghost.PlayerName());
        Assert.Equal(4f, ghost.playerJetSki.transform.position.x);

        var timer = Find<UILabel>("labelTimer");
        var shown = new List<string> { timer.text };
        // Each step records the timer text only when it changes, so the list ends as the distinct
        // countdown values, and the step fails if the local jet's dynamics turn on before
        // isStarted.
        Engine.RunUntil(() =>
        {
            Assert.True(ride.isStarted || !jet.GetComponent<JetSkiDynamics>().enabled);
            if (timer.text != shown.Last()) shown.Add(timer.text);
            return ride.isStarted;
        });
        Assert.Equal(new[] { "5", "4", "3", "2", "1", "0" }, shown);
        Assert.True(jet.GetComponent<JetSkiDynamics>().enabled);
        Assert.False(timer.transform.parent.gameObject.activeSelf);

        // After three seconds the ghost is expected to move kinematically along z, to between 7
        // and 7.6, while staying on x 4 to three decimals.
        Engine.RunSeconds(3f);
        var ghostJet = ghost.playerJetSki.transform;
        Assert.True(ghost.playerJetSki.GetComponent<Rigidbody>().isKinematic);
        Assert.InRange(ghostJet.position.z, 7f, 7.6f);
        Assert.Equal(4f, ghostJet.position.x, 3);

        // Worked example: with the jet moved to z 29, the progress bar must read 29 / 58 = 0.5;
        // the single gate marker must sit at 30 / 58 × 800 ≈ 413.79, and the ghost marker uses the
        // same scale with the ghost's own z.
        jet.transform.position = new Vector3(0f, 0f, 29f);
        Engine.Run(1);
        Assert.Equal(jet.transform.position.z / 58f, Find<UISlider>("progressBar").sliderValue, 3);
        var gateMark = Assert.Single(Find<Transform>("checkPointsRoot").Cast<Transform>());
        Assert.Equal(30f / 58f * 800f, gateMark.localPosition.x, 2);
        var ghostMark = Assert.Single(Find<Transform>("otherPlayersRoot").Cast<Transform>());
        Assert.Equal(ghostJet.position.z / 58f * 800f, ghostMark.localPosition.x, 2);
    }

    /// <summary>
    /// Checks that thrust, steering and jump respond to both keyboard keys and the
    /// PlayerMobileInput touch buttons, and that thrust does nothing once the jet leaves the water.
    /// </summary>
    [Fact]
    public void Riding_KeysAndTouchButtonsDriveJetOnlyInWater()
    {
        var ride = StartRace();
        var rb = ride.GetLocalPlayer().playerJetSki.GetComponent<Rigidbody>();
        var touch = Object.FindObjectOfType<PlayerMobileInput>();
        // Without input the jet should hold near zero forward speed for half a second.
        Engine.RunSeconds(0.5f);
        Assert.InRange(rb.velocity.z, -0.1f, 0.1f);

        Input.SetKey(KeyCode.UpArrow, true);
        Engine.RunSeconds(1f);
        Input.SetKey(KeyCode.UpArrow, false);
        float held = rb.velocity.z;
        Engine.RunSeconds(1f);
        float released = rb.velocity.z;
        touch.up.SendMessage("OnPress", true);
        Engine.RunSeconds(1f);
        touch.up.SendMessage("OnPress", false);
        // Holding up for a second must pass 2 units per second, a second of release must lose more
        // than 1, and the touch up button must add back more than 1 from that reduced speed.
        Assert.True(held > 2f && released < held - 1f && rb.velocity.z > released + 1f);

        // Left steering is expected as negative angular velocity around x and right as positive;
        // the right press lasts 0.4 seconds, twice the left one, and must still leave the spin
        // positive.
        Input.SetKey(KeyCode.LeftArrow, true);
        Engine.RunSeconds(0.2f);
        Input.SetKey(KeyCode.LeftArrow, false);
        Assert.True(rb.angularVelocity.x < 0f);
        touch.right.SendMessage("OnPress", true);
        Engine.RunSeconds(0.4f);
        touch.right.SendMessage("OnPress", false);
        Assert.True(rb.angularVelocity.x > 0f);

        // A single frame of Space must raise vertical speed by more than 0.1, and half a second on
        // the touch jump button must reach more than 1.
        float vy = rb.velocity.y;
        Input.SetKey(KeyCode.Space, true);
        Engine.Run(1);
        Input.SetKey(KeyCode.Space, false);
        Assert.True(rb.velocity.y > vy + 0.1f);
        touch.jump.SendMessage("OnPress", true);
        Engine.RunSeconds(0.5f);
        touch.jump.SendMessage("OnPress", false);
        Assert.True(rb.velocity.y > 1f);

        // With the exit trigger sent, half a second of held thrust must leave forward speed
        // unchanged to three decimals.
        Wet(false);
        float vz = rb.velocity.z;
        Input.SetKey(KeyCode.UpArrow, true);
        Engine.RunSeconds(0.5f);
        Assert.Equal(vz, rb.velocity.z, 3);
    }

    /// <summary>
    /// Covers both buoyancy paths: the 3D jet sinks below y -1 until Wet is called and then floats
    /// back above it, and a 2D crate with Boyansy2DBody rises only between the enter and exit
    /// messages of Water2DObj.
    /// </summary>
    [Fact]
    public void Riding_Buoyancy3DAnd2DLiftOnlyInWater()
    {
        StartGame();
        OpenLevel();
        var rb = Object.FindObjectOfType<Ride>().GetLocalPlayer().playerJetSki.GetComponent<Rigidbody>();
        Engine.RunSeconds(0.5f);
        Assert.True(rb.transform.position.y < -1f);
        Wet();
        rb.transform.position = new Vector3(0f, -2f, 0f);
        rb.velocity = Vector3.zero;
        Engine.RunSeconds(1f);
        Assert.True(rb.transform.position.y > -1f);

        // WaterLevelPoint is given a bare transform at the origin, so the crate centred at y -1
        // starts below it.
        var water = new GameObject("Water2D").AddComponent<Water2DObj>();
        water.WaterLevelPoint = new GameObject("Level").transform;
        var body = new GameObject("Crate");
        var rb2 = body.AddComponent<Rigidbody2D>();
        body.AddComponent<BoxCollider2D>().size = new Vector2(2f, 1f);
        body.AddComponent<Boyansy2DBody>();
        body.transform.position = new Vector3(0f, -1f, 0f);
        Engine.Run(1);
        water.SendMessage("OnTriggerEnter2D", body.GetComponent<Collider2D>());
        Engine.Run(2);
        Assert.True(rb2.velocity.y > 0f && body.transform.position.y > -1f);
        // After exit only gravity should act: a second later vertical speed must have dropped by
        // 9.81, compared after rounding to one decimal.
        water.SendMessage("OnTriggerExit2D", body.GetComponent<Collider2D>());
        float vy = rb2.velocity.y;
        Engine.RunSeconds(1f);
        Assert.Equal(vy - 9.81f, rb2.velocity.y, 1);
    }

    /// <summary>
    /// Checks that the furthest checkpoint touched is kept, that a rider collision kills the jet
    /// and throws a ragdoll, and that a new jet later replaces the old one at that checkpoint.
    /// </summary>
    [Fact]
    public void Riding_HitKillsRiderRagdollFliesRespawnAtFurthestCheckpoint()
    {
        var ride = StartRace();
        var local = ride.GetLocalPlayer();
        var jet = local.playerJetSki;
        // The level's CheckPoint is entered before the new one at z 10, yet lastCheckPoint must
        // stay the far one, so a nearer checkpoint touched later does not overwrite it.
        var far = Find<CheckPoint>("CheckPoint");
        var near = new GameObject("CheckPoint10").AddComponent<CheckPoint>();
        near.transform.position = new Vector3(0f, 0f, 10f);
        far.SendMessage("OnTriggerEnter", jet.GetComponent<Collider>());
        near.SendMessage("OnTriggerEnter", jet.GetComponent<Collider>());
        Assert.Same(far, local.lastCheckPoint);

        var seat = jet.rider.GetMountPoint().position;
        // A Collision is built from a collider on the near checkpoint's object and sent straight
        // to RiderBody; the ragdoll must appear at the seat's mount point and be more than 5 units
        // above it half a second later.
        jet.GetComponentInChildren<RiderBody>().SendMessage("OnCollisionEnter", new Collision(near.gameObject.AddComponent<BoxCollider>()));
        Assert.True(jet.IsDead);
        var ragdoll = Assert.Single(Object.FindObjectsOfType<RiderRagdoll>());
        Assert.Equal(seat, ragdoll.transform.position);
        Engine.RunSeconds(0.5f);
        Assert.True(ragdoll.transform.position.y > seat.y + 5f);
        Assert.Same(jet, local.playerJetSki);

        // Until the respawn the player keeps the dead jet; within 300 frames a different jet must
        // appear at the far checkpoint's z 30, with the ragdoll gone, dynamics on and the
        // RideCamera retargeted.
        Assert.True(Engine.RunUntil(() => local.playerJetSki != null && local.playerJetSki != jet, 300));
        var fresh = local.playerJetSki;
        Assert.Empty(Object.FindObjectsOfType<RiderRagdoll>());
        Assert.False(fresh.IsDead);
        Assert.Equal(new Vector3(0f, 0f, 30f), fresh.transform.position);
        Assert.True(fresh.GetComponent<JetSkiDynamics>().enabled);
        Assert.Same(fresh.transform, Object.FindObjectOfType<RideCamera>().target);
    }

    /// <summary>
    /// Checks the systems that track the local jet: camera offset, motor pitch, spray effects,
    /// underwater fog and the rider's IK goals.
    /// </summary>
    [Fact]
    public void Riding_CameraFogMotorSprayAndRiderIKFollowTheJet()
    {
        var ride = StartRace();
        var jet = ride.GetLocalPlayer().playerJetSki;
        var rb = jet.GetComponent<Rigidbody>();
        var cam = Object.FindObjectOfType<RideCamera>();
        Assert.Same(jet.transform, cam.target);
        Input.SetKey(KeyCode.UpArrow, true);
        Engine.RunSeconds(1f);
        // After a second of thrust the camera must sit within 1 unit of the jet plus an offset of
        // 3 on x and 8 on y.
        Assert.True((cam.transform.position - jet.transform.position - new Vector3(3f, 8f, 0f)).magnitude < 1f);

        var motor = jet.GetComponentInChildren<MotorEmulator>().GetComponent<AudioSource>();
        Assert.True(motor.isPlaying);
        // Pitch is speed over 10 clamped to 0.1 to 4; for example 12 units per second gives 1.2,
        // and the next check rules out the lower clamp.
        Assert.Equal(Mathf.Clamp(rb.velocity.magnitude / 10f, 0.1f, 4f), motor.pitch, 4);
        Assert.True(motor.pitch > 0.1f);
        var fx = jet.GetComponentInChildren<MotorEffects>();
        Assert.True(fx.getFront().gameObject.activeSelf && fx.getBack().gameObject.activeSelf);
        // Front and back spray are active while floating and must both turn off one frame after
        // the exit trigger.
        Wet(false);
        Engine.Run(1);
        Assert.False(fx.getFront().gameObject.activeSelf || fx.getBack().gameObject.activeSelf);

        var light = cam.GetComponentInChildren<Projector>();
        // Moving the camera to y -3 must switch on cyan fog at density 0.5 and the child Projector
        // within a frame; a second later both must be off again.
        cam.transform.position = new Vector3(0f, -3f, 0f);
        Engine.Run(1);
        Assert.True(RenderSettings.fog && light.enabled);
        Assert.Equal(Color.cyan, RenderSettings.fogColor);
        Assert.Equal(0.5f, RenderSettings.fogDensity);
        Engine.RunSeconds(1f);
        Assert.False(RenderSettings.fog || light.enabled);

        // Moving the left hand target and running a frame must copy IK positions, weights,
        // rotations and the body position from the jet's IKTargets onto the rider avatar's
        // Animator.
        var ik = jet.IKTargets;
        ik.leftHandTarget.localPosition = new Vector3(0.3f, 1f, 0.5f);
        Engine.Run(1);
        var animator = jet.rider.GetAvatar().GetComponent<Animator>();
        Assert.Equal(ik.leftHandTarget.position, animator.GetIKPosition(AvatarIKGoal.LeftHand));
        Assert.Equal(1f, animator.GetIKPositionWeight(AvatarIKGoal.LeftHand));
        Assert.Equal(ik.rightFootTarget.rotation, animator.GetIKRotation(AvatarIKGoal.RightFoot));
        Assert.Equal(ik.bodyTarget.position, animator.bodyPosition);
    }

    /// <summary>
    /// Covers a win in first place: finish frame rows, saved completion, pack reward, win count,
    /// win sound, ad, leaderboard score and collecting rewards.
    /// </summary>
    [Fact]
    public void Finish_WinShowsStandingsWithProfileNameCompletesLevelAndPays()
    {
        StartGame();
        // The login precedes the level, and the ghost row is then expected to show Adam@Title
        // rather than a Shadow name.
        Object.FindObjectOfType<GoogleSocial>().Login();
        Content.Rating.AddResource(42f);
        // With RaceCount preset to 5 a win must show one video ad and reset the counter to 0; the
        // loss test starts from 0 and expects 1 with no ad.
        PlayerPrefs.SetInt("RaceCount", 5);
        var packRewards = new List<PriceResourceData>();
        // The handler is removed right after the race so the static event does not keep collecting
        // into this list during later tests.
        System.Action<StoryLineLevelPackInfo, PriceResourceData> onPack = (p, r) => packRewards.Add(r);
        StoryLineLevelPackInfo.onLevelPackComplete += onPack;
        OpenLevel();
        Advertisement.Shown.Clear();
        var ride = RaceToFinish();
        StoryLineLevelPackInfo.onLevelPackComplete -= onPack;

        var local = ride.GetLocalPlayer();
        Assert.IsType<GUIFinishFrame>(Frame);
        Assert.Equal(1, local.finishPosition);
        Assert.True(local.finishTime > 0f);
        var rows = Frame.GetComponentsInChildren<GUIFinishedPlayerListItem>();
        Assert.Equal(new[] { "Player", "Adam@Title" }, rows.Select(r => Text(r, "playerName")));
        // Times carry an s. suffix; the ghost, which has not finished, shows 0s.
        Assert.Equal(new[] { local.finishTime + "s.", "0s." }, rows.Select(r => Text(r, "time")));

        Assert.True(Content.Level.IsCompleted());
        Assert.Equal(local.finishTime, Content.Level.raceTime);
        // The profile saved under PlayerDataProfile@5 must list the level as name#time.
        Assert.Contains(Content.Level.name + "#" + local.finishTime, UserProfile.GetFromString("PlayerDataProfile@5").isCompleted);
        var packReward = Assert.Single(packRewards);
        Assert.Equal(50f, packReward.amount);
        Assert.Equal(1, UserProfile.instance.GetPlayerData().racesWin);
        Assert.True(Sounding("win") && !Sounding("lose"));
        Assert.Equal(new[] { "video" }, Advertisement.Shown);
        Assert.Equal(0, PlayerPrefs.GetInt("RaceCount"));
        // The leaderboard score is the rating held before rewards are taken, 42, not the 52
        // reached after collecting.
        Assert.Contains(("rating", 42L), Social.Scores);

        Assert.True(Child(Frame, "rootWinner").activeSelf && !Child(Frame, "rootLost").activeSelf);
        // Shown rewards are 30 money and 10 rating; taking them adds 30 money, moves rating from
        // 42 to 52 and hides rewardsRoot.
        Assert.Equal(new[] { "30", "10" }, Frame.GetComponentsInChildren<GUIRewardListItem>().Select(r => Text(r, "value")));
        float money = Content.Money.resourceAmount;
        Click<GUIFinishFrame>("G_TakeRewards");
        Assert.Equal(money + 30f, Content.Money.resourceAmount);
        Assert.Equal(52f, Content.Rating.resourceAmount);
        Assert.True(Content.Level.WasRewarded);
        Assert.False(Child(Frame, "rewardsRoot").activeSelf);
    }

    /// <summary>
    /// Restart and next level each cost 10 fuel and open GUILevelLoaderFrame; the restarted level
    /// must be a new Ride that has not started.
    /// </summary>
    [Fact]
    public void Finish_RestartAndNextLevelSpendFuelAndLoadTheLevel()
    {
        StartGame();
        OpenLevel();
        var ride = RaceToFinish();
        float fuel = Content.Fuel.resourceAmount;
        Click<GUIFinishFrame>("G_RestartLevel");
        Assert.IsType<GUILevelLoaderFrame>(Frame);
        Assert.Equal(fuel - 10f, Content.Fuel.resourceAmount);
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<Ride>() != ride, 100));
        Engine.Run(1);
        Assert.IsType<GUIIngameFrame>(Frame);
        Assert.False(Object.FindObjectOfType<Ride>().isStarted);

        RaceToFinish();
        // The next level is added to the item database and registered as a scene, so the load can
        // finish under its own name.
        var next = ScriptableObject.CreateInstance<StoryLineLevelInfo>();
        next.name = "Pack1@Level2";
        Content.Db.items = Content.Db.items.Append(next).ToArray();
        Engine.RegisterScene(next.name, () => new GameObject("Level2Track"));
        Content.Level.nextLevel = next;
        Click<GUIFinishFrame>("G_NextLevel");
        Assert.IsType<GUILevelLoaderFrame>(Frame);
        Assert.Equal(fuel - 20f, Content.Fuel.resourceAmount);
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == next.name, 100));
    }

    /// <summary>
    /// The music source must hold the menu clip in the main scene, switch to the race clip when a
    /// level opens, and return to menu after going back.
    /// </summary>
    [Fact]
    public void Music_MenuInMainSceneRaceInLevel()
    {
        StartGame();
        var source = Music.Instance.GetComponent<AudioSource>();
        Assert.True(source.isPlaying && source.clip.name == "menu");
        OpenLevel();
        Assert.True(source.isPlaying && source.clip.name == "race");
        RaceToFinish();
        Click<GUIFrameSceneBackButton>("G_BackToScene");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == Content.MainScene, 100));
        Engine.Run(2);
        Assert.IsType<GUIMainMenuFrame>(Frame);
        Assert.True(source.isPlaying && source.clip.name == "menu");
    }

    /// <summary>
    /// Checks two chunk behaviours: random picks never repeat the previous pick, and Create
    /// resolves assets by a key built from path, name and key.
    /// </summary>
    [Fact]
    public void LevelChunks_RandomPickNeverRepeatsBackToBackAndCreateLoadsPathNameKey()
    {
        LevelDesignChunkInfo a = Chunk("A", "Chunks"), b = Chunk("B", ""), c = Chunk("C", "");
        // Assets built inside AssetMode are registered without counting as scene objects, so the
        // later single BoxCollider is the one Create makes.
        using (Engine.AssetMode())
        {
            var rock = new GameObject("Rock");
            rock.AddComponent<BoxCollider>();
            // Keys take the form path/name@key, with no path segment when Path is empty: A is
            // registered under the Prefab key, B only under Ramp.
            Engine.RegisterAsset("Chunks/A@Prefab", rock);
            Engine.RegisterAsset("B@Ramp", new GameObject("Ramp"));
        }
        var set = ScriptableObject.CreateInstance<LevelChunkSet>().Set("chunks", new[] { a, b, c });
        var picks = Enumerable.Range(0, 300).Select(i => set.GetRandomChunk()).ToArray();
        // Over 300 draws from three chunks, each pick is paired with the one before it; a
        // one-chunk set must still return its only chunk on consecutive calls.
        Assert.All(picks.Skip(1).Zip(picks, (pick, before) => (pick, before)), p => Assert.NotSame(p.before, p.pick));
        var single = ScriptableObject.CreateInstance<LevelChunkSet>().Set("chunks", new[] { a });
        Assert.Same(a, single.GetRandomChunk());
        Assert.Same(a, single.GetRandomChunk());

        Assert.NotNull(a.Create<BoxCollider>());
        Assert.Single(Object.FindObjectsOfType<BoxCollider>());
        var ramp = b.Create("Ramp", new Vector3(0f, 0f, 50f), Quaternion.identity);
        Assert.Equal(new Vector3(0f, 0f, 50f), ramp.transform.position);
        // B has only a Ramp asset, and Create without a key is expected to return null for it.
        Assert.Null(b.Create());
    }

    /// <summary>
    /// A ghost that reports its own finish must be counted once, leaving the local player second
    /// when the race is stopped.
    /// </summary>
    [Fact]
    public void StopRace_FinishedGhostListedOnce_ModulesLoadedAgainReplaceOldOnesAndRestartWithPlayerWhenGhostRunIsMissing()
    {
        var ride = StartRace();
        var ghost = ride.GetOtherPlayers()[0];
        ghost.PlayerFinished(ghost);
        ride.OnNeedStopRace(false);
        Assert.Equal(2, ride.GetLocalPlayer().finishPosition);

        // Raising the player limit to 3, adding a spawn point and activating GameModules with two
        // stale children must replace those children with one per GameModuleInfo in the database,
        // keep a single ghost, and release the local jet within 600 frames.
        Content.Level.maxPlayersOnLevel = 3;
        new GameObject("SpawnPoint2").AddComponent<SpawnPoint>();
        var modules = new GameObject("GameModules");
        modules.SetActive(false);
        new GameObject("Old1").transform.parent = modules.transform;
        new GameObject("Old2").transform.parent = modules.transform;
        modules.AddComponent<GameModules>();
        modules.SetActive(true);
        Engine.Run(1);
        Assert.Equal(DB.GetDBItems<GameModuleInfo>().Select(i => i.name), modules.transform.Cast<Transform>().Select(t => t.name));
        Assert.Single(ride.GetOtherPlayers());
        Assert.True(ride.GetLocalPlayer() != null && ride.GetLocalPlayer().playerJetSki != null);
        Assert.True(Engine.RunUntil(() => ride.GetLocalPlayer().playerJetSki.GetComponent<JetSkiDynamics>().enabled, 600));
    }

    /// <summary>
    /// Builds a chunk info with the given name and Path for the key tests.
    /// </summary>
    static LevelDesignChunkInfo Chunk(string name, string path)
    {
        var c = ScriptableObject.CreateInstance<LevelDesignChunkInfo>();
        c.name = name;
        c.Path = path;
        return c;
    }

    /// <summary>
    /// The money reward grows by 10 per level position in the pack: 10, 20, 30; the rating reward
    /// for the second level is 10 / 3 × 2 ≈ 6.6667.
    /// </summary>
    [Fact]
    public void Rewards_PerLevelGrowWithItsPlaceInThePack()
    {
        var more = new[] { "Pack1@Level2", "Pack1@Level3" }.Select(n =>
        {
            var l = ScriptableObject.CreateInstance<StoryLineLevelInfo>();
            l.name = n;
            return l;
        }).ToArray();
        Content.Db.items = Content.Db.items.Concat(more).ToArray();
        Assert.Equal(new[] { 10f, 20f, 30f }, new[] { Content.Level, more[0], more[1] }.Select(l => l.GetRewards()[0].amount));
        var second = more[0].GetRewards();
        Assert.Same(Content.Money, second[0].resource);
        Assert.Same(Content.Rating, second[1].resource);
        Assert.Equal(10f / 3f * 2f, second[1].amount, 4);
    }

    /// <summary>
    /// Lets the ghost finish first, within 1500 frames, then finishes the local player, expecting
    /// second place, one lost event and no win event.
    /// </summary>
    [Fact]
    public void FinishPosition_GhostFirstPushesLocalToSecondWhichLosesWithHalfFirstReward_LossKeptBackInMenu()
    {
        var ride = StartRace();
        Advertisement.Shown.Clear();
        var ghost = ride.GetOtherPlayers()[0];
        var lost = new List<GamePlayer>();
        int wins = 0;
        System.Action<GamePlayer> onLost = p => lost.Add(p), onWin = p => wins++;
        Ride.onLocalPlayerLost += onLost;
        Ride.onLocalPlayerWin += onWin;
        // The ghost finishing alone must not end the race for the local player; the in-game frame
        // stays up.
        Assert.True(Engine.RunUntil(() => ghost.finishTime > 0f, 1500));
        Assert.IsType<GUIIngameFrame>(Frame);
        RaceToFinish();
        Ride.onLocalPlayerLost -= onLost;
        Ride.onLocalPlayerWin -= onWin;

        var local = ride.GetLocalPlayer();
        Assert.Equal(2, local.finishPosition);
        Assert.Equal(new[] { local }, lost);
        Assert.Equal(0, wins);
        var rows = Frame.GetComponentsInChildren<GUIFinishedPlayerListItem>();
        Assert.Equal(new[] { ghost.finishTime + "s.", local.finishTime + "s." }, rows.Select(r => Text(r, "time")));
        Assert.Equal("Adam@Title", Text(rows[0], "playerName"));
        Assert.False(Content.Level.IsCompleted());
        Assert.Equal(1, UserProfile.instance.GetPlayerData().racesLost);
        Assert.True(Sounding("lose") && !Sounding("win"));
        Assert.Empty(Advertisement.Shown);
        Assert.Equal(1, PlayerPrefs.GetInt("RaceCount"));

        // A second-place finish still shows rootWinner and rewards, with a single reward of 15,
        // half the 30 shown for a win.
        Assert.True(Child(Frame, "rootWinner").activeSelf && Child(Frame, "rewardsRoot").activeSelf);
        Assert.Equal("15", Text(Assert.Single(Frame.GetComponentsInChildren<GUIRewardListItem>()), "value"));

        // Back in the main menu, the profile frame must show 0 wins and 1 loss, so the result
        // survives the scene change.
        Click<GUIFrameSceneBackButton>("G_BackToScene");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == Content.MainScene, 100));
        Engine.Run(2);
        Click<GUITopPanelContext>("G_DisplayProfile");
        Assert.Equal(new[] { "0", "1" }, new[] { "wins", "losts" }.Select(l => Text(Frame, l)));
    }
}
