/*
 * Covers the ghost of online runs and the replay of the run just done. OnlineRun taps a
 * PlayOnlineTrackButton for leaderboard lb0, waits for the load and builds a track scene. Ghost
 * makes a ghost object whose animator is set before Awake.
 */
using UnityEngine;
using Xunit;

public class ReplayTests : GameTest
{
    static Track OnlineRun()
    {
        PlayOnlineTrackButton go = Obj("Go").AddComponent<PlayOnlineTrackButton>();
        go.LeaderboardID = "lb0";
        Tap(go);
        Loaded();
        return TrackScene();
    }

    static Animator Ghost()
    {
        GameObject ghost = Obj("Ghost", null, false);
        Animator animator = ghost.AddComponent<Animator>();
        ghost.AddComponent<Ghost>()._anim = animator;
        ghost.SetActive(true);
        return animator;
    }

    [Fact]
    public void BestOnlineRunIsSavedAndReplayedByTheGhostNextTime()
    {
        Boot();
        Track track = OnlineRun();
        Animator ghost = Ghost();
        // With no saved run, the ghost object is gone once the start is over. Finishing saves one
        // time per checkpoint under BestTime0, more than 50 recorded positions, and the rotations
        // and animations.
        StartRace();
        Assert.True(ghost == null);
        Frames(100);
        track.Cross(0); track.Cross(1); track.Cross(2);
        Assert.Equal(3, ES2.LoadList<float>("BestTime0").Count);
        Assert.True(ES2.LoadList<Vector3>("GhostPos0").Count > 50);
        Assert.True(ES2.Exists("GhostRot0") && ES2.Exists("GhostAnim0"));

        // The 2.5 s lets the end sequence finish before the second run is opened, this time with
        // the saved ghost.
        Frames(25, 0.1f);
        track = OnlineRun();
        ghost = Ghost();
        Frames(10, 0.1f);
        // The ghost stands still at speed 0 until the start is over. It then plays at speed 1 and
        // moves down the slope, behind the skier.
        Assert.Equal(0f, ghost.speed);
        StartRace();
        Frames(100);
        Assert.Equal(1f, ghost.speed);
        Assert.True(ghost.transform.position.z > 1f);
        Assert.True(ghost.transform.position.z < track.Skier.transform.position.z);
    }

    [Fact]
    public void ReplayShowsTheRunJustDoneAndQuitEndsIt()
    {
        Boot();
        Track track = OnlineRun();
        StartRace();
        Frames(50);
        track.Cross(0); track.Cross(1); track.Cross(2);
        Frames(25, 0.1f);

        GameObject ghost = Obj("Replay", null, false);
        GhostReplay replay = ghost.AddComponent<GhostReplay>();
        replay._anim = ghost.AddComponent<Animator>();
        replay._hudTime = Obj("HudTime");
        replay._hudSeason = Obj("HudSeason");
        LaunchReplay launch = Obj("Launch").AddComponent<LaunchReplay>();
        launch._ghost = ghost;
        launch._recSprite = Obj("Rec", null, false);
        launch._recSprite.AddComponent<UISprite>();
        launch._recSprite.AddComponent<AnimationReplay>();
        launch._brakeButtons = new[] { Obj("Brake") };
        launch._arrowButtons = new[] { Obj("Arrow") };
        launch._speedLabel = track.Speed;
        // Launching the replay destroys the brake and arrow buttons and the speed label, puts the
        // ghost back at z 0 and hides the time HUD.
        Tap(launch);

        Assert.True(RunTimeData.Instance.ReplayOn);
        Assert.True(launch._brakeButtons[0] == null && launch._arrowButtons[0] == null && track.Speed == null);
        Assert.Equal(0f, ghost.transform.position.z);
        Assert.False(replay._hudTime.activeSelf);
        // The Rec sprite blinks: it is hidden after 26 frames and shown again 25 frames later. The
        // time HUD returns only 15 frames after the following 150.
        Frames(26);
        Assert.False(launch._recSprite.GetComponent<UISprite>().enabled);
        Frames(25);
        Assert.True(launch._recSprite.GetComponent<UISprite>().enabled);
        Frames(150);
        Assert.True(ghost.transform.position.z > 1f);
        Assert.False(replay._hudTime.activeSelf);
        Frames(15);
        Assert.True(replay._hudTime.activeSelf);

        PauseButton pause = Obj("Pause").AddComponent<PauseButton>();
        pause._pauseReplayPanel = Obj("ReplayPanel", null, false);
        // Pausing during a replay opens the replay panel. QuitReplay then freezes the timer,
        // leaves the skier unpaused, turns ReplayOn off and hides the ghost, the Rec sprite and
        // the panel.
        Tap(pause);
        Assert.True(pause._pauseReplayPanel.activeSelf);
        QuitReplay quit = Obj("Quit", pause._pauseReplayPanel).AddComponent<QuitReplay>();
        quit._ghost = ghost;
        quit._recSprite = launch._recSprite;
        Tap(quit);
        float time = TimerManager.Instance.ElaspedTime;
        Frames(5);
        Assert.Equal(time, TimerManager.Instance.ElaspedTime);
        Assert.False(track.Controller.IsPaused());
        Assert.False(RunTimeData.Instance.ReplayOn);
        Assert.False(ghost.activeSelf || launch._recSprite.activeSelf || pause._pauseReplayPanel.activeSelf);
    }
}
