/*
 * Checks the time-trial flow through PlayGameServices and the saved data: the track list with own
 * times, ranks and each track's best, the Go button that opens a track, what arrival submits and
 * shows, sign-in and overlay buttons, offline saving and track achievements. TrackList builds list
 * buttons with the labels the list component fills in, and Run plays a race to the finish with a
 * forced elapsed time. Times appear in three units: seconds in races, hundredths in saves and best
 * scores (61.2 s is 6120), and milliseconds on leaderboards (58.5 s is 58500).
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TimeTrialTests : GameTest
{
    static GameObject TrackList(int tracks)
    {
        // The list is built inactive and switched on only after every button and leaderboard id is
        // set, since Unity runs Awake and OnEnable for components on an inactive object only once
        // it is activated.
        GameObject list = Obj("List", null, false);
        for (int i = 1; i <= tracks; i++)
        {
            GameObject button = Obj("Button" + i, list);
            PlayOnlineTrackButton go = Obj("Go", button).AddComponent<PlayOnlineTrackButton>();
            go._timeToBeatLabel = Label("Time", go.gameObject);
            go._rankLabel = Label("Rank", go.gameObject);
            // Button i plays track i - 1 and pairs with leaderboard "lb" + (i - 1), so Button1
            // goes with lb0.
            go._trackNumber = i - 1;
            Label("Label", Obj("BestPlayer", button));
            Label("Time", Obj("BestTime", button));
        }
        list.AddComponent<PlayOnlineGetScores>()._trackLBListAndroid = Enumerable.Range(0, tracks).Select(i => "lb" + i).ToList();
        list.SetActive(true);
        Host.Frame(0.02f);
        return list;
    }

    static string Text(GameObject list, string path)
    {
        return list.transform.FindChild(path).GetComponent<UILabel>().text;
    }

    [Fact]
    public void SignedInTheTrackListShowsOwnTimesRanksAndEachTracksBest()
    {
        Boot();
        PlayGameServices.playerName = "Rival";
        PlayGameServices.submitScore("lb0", 59000);
        PlayGameServices.submitScore("lb1", 50000);
        PlayGameServices.playerName = "Me";
        PlayGameServices.attemptSilentAuthentication();
        LeaderboardManagerOverload.submitTime(61.2f, "lb0");
        GameObject list = TrackList(2);
        // The own 61.2 s reads "1:01:20" as minutes, seconds and hundredths; it ranks #2 behind
        // the rival's 59 s, which is lb0's best. Button2 has no own time because only the rival
        // scored on lb1.
        Assert.Equal(new[] { "1:01:20", "#2", "Rival", "0:59:00" },
            new[] { "Button1/Go/Time", "Button1/Go/Rank", "Button1/BestPlayer/Label", "Button1/BestTime/Time" }.Select(p => Text(list, p)));
        Assert.Equal(new[] { "", "0:50:00" }, new[] { Text(list, "Button2/Go/Time"), Text(list, "Button2/BestTime/Time") });
    }

    [Fact]
    public void SignedOutTheTrackListShowsTheSavedTimesAndGoOpensTheTrack()
    {
        Boot();
        ES2.Save(6120L, "timeTrack0");
        GameObject list = TrackList(2);
        Assert.Equal("1:01:20", Text(list, "Button1/Go/Time"));
        // Signed out, the saved 6120 fills the label, and Go carries that same value into
        // CurrentBestScore along with the leaderboard id.
        Tap(list.transform.FindChild("Button1/Go"));
        Assert.Equal("Track0", Loaded());
        Assert.Equal(RunTimeData.eGameMod.PLAYONLINE, RunTimeData.Instance.GameMod);
        Assert.Equal("lb0", RunTimeData.Instance.CurrentLeaderboard);
        Assert.Equal(6120f, RunTimeData.Instance.CurrentBestScore);
    }

    static Track Run(float best, float time, bool crash = false)
    {
        PlayOnlineTrackButton go = Obj("Go").AddComponent<PlayOnlineTrackButton>();
        go.LeaderboardID = "lb0";
        go.BestTime = best;
        Tap(go);
        Loaded();
        Track track = TrackScene();
        StartRace();
        // The elapsed time is set after the start so the finish uses the given time; skipping
        // checkpoints 0 and 1 and crossing only 2 is what makes a crash run.
        TimerManager.Instance.ElaspedTime = time;
        if (!crash) { track.Cross(0); track.Cross(1); }
        track.Cross(2);
        Frames(25, 0.1f);
        return track;
    }

    [Fact]
    public void ArrivalSubmitsTheTimeAndShowsTheRecordOrTheOldBest()
    {
        Boot();
        PlayGameServices.attemptSilentAuthentication();
        // A best of -1 is the no-best case: 58.5 s is submitted as 58500, shown as both time and
        // best with the record marker, and the track achievement unlocks.
        Track track = Run(-1, 58.5f);
        TimeTrialArray board = track.TimeTrial.GetComponent<TimeTrialArray>();
        Assert.Equal(58500, PlayGameServices.scores["lb0"]["Player"]);
        Assert.Equal(new[] { "00:58:50", "00:58:50" }, new[] { board._time.text, board._bestTime.text });
        Assert.True(board._record[0].activeSelf);
        Assert.Equal("race1", AdService.shown.Last());
        Assert.Contains("id_track0", PlayGameServices.unlocked);

        // A slower 101 s against a best of 5850 keeps the old best on the board, shows no record,
        // moves the ad on to "race2" and unlocks nothing new.
        board = Run(5850, 101f).TimeTrial.GetComponent<TimeTrialArray>();
        Assert.Equal(new[] { "01:41:00", "00:58:50" }, new[] { board._time.text, board._bestTime.text });
        Assert.False(board._record[0].activeSelf);
        Assert.Equal("race2", AdService.shown.Last());
        Assert.Single(PlayGameServices.unlocked);

        track = Run(5850, 40f, true);
        // Skipping checkpoints reports "disqualified", hides the record and leaves out the post
        // button.
        Assert.Equal("disqualified", track.TimeTrial.GetComponent<TimeTrialArray>()._time.text);
        Assert.False(track.TimeTrial.transform.FindChild("Record").gameObject.activeSelf);
        Assert.Null(track.TimeTrial.transform.FindChild("FBPost"));
    }

    [Fact]
    public void GameServicesSignInOnceShowOverlaysAndOpenScenes()
    {
        Boot();
        int refused = 0;
        GPGManager.authenticationFailedEvent += _ => refused++;
        PlayGameServices.refuseSignIn = true;
        // Two connect objects give only one refused sign-in in a frame, so the attempt happens
        // once and not per object.
        Obj("Connect").AddComponent<MainMenuConnectGameCenter>();
        Obj("Connect").AddComponent<MainMenuConnectGameCenter>();
        Host.Frame(0.02f);
        Assert.Equal(1, refused);

        MainMenuGSLoadScene open = Obj("Open").AddComponent<MainMenuGSLoadScene>();
        open._sceneName = "PlayOnline";
        Tap(open);
        Host.Frame(0.02f);
        // While signed out the scene button opens nothing; with _canByPass set it opens PlayOnline
        // anyway.
        Assert.Equal("", Application.loadedLevelName);
        open._canByPass = true;
        Tap(open);
        Assert.Equal("PlayOnline", Loaded());

        PlayGameServices.refuseSignIn = false;
        MainMenuLeaderboard leaderboard = Obj("Leaderboard").AddComponent<MainMenuLeaderboard>();
        // The first leaderboard tap only signs in; the two overlays in shown come from the second
        // tap and the achievements tap.
        Tap(leaderboard);
        Assert.True(PlayGameServices.isSignedIn());
        Tap(leaderboard);
        Tap(Obj("Achievements").AddComponent<MainMenuAchievements>());
        Assert.Equal(new[] { "leaderboards", "achievements" }, PlayGameServices.shown);
        SkiAchOverload.statIncremented();
        Assert.Contains("id_rookie", PlayGameServices.unlocked);
        Assert.Equal(1, PlayGameServices.steps["id_worldclassskier"]);
    }

    [Fact]
    public void ACrashIsNotKeptAsTheBestRun()
    {
        Boot();
        Run(-1, 40f, true);
        // Neither the best time nor the ghost path is saved for a disqualified run.
        Assert.False(ES2.Exists("BestTime0") || ES2.Exists("GhostPos0"));
    }

    [Fact]
    public void OfflineOnlyABetterOrAFirstTimeIsSaved()
    {
        Boot();
        Application.LoadLevel("Track0");
        Loaded();
        LeaderboardManagerOverload.submitTime(61.2f, "lb0");
        RunTimeData.Instance.CurrentBestScore = 6120;
        // With a best of 6120, a 65 s run is not saved, while 60 s beats it and is saved as 6000.
        LeaderboardManagerOverload.submitTime(65f, "lb0");
        Assert.Equal(6120, ES2.Load<long>("timeTrack0"));
        LeaderboardManagerOverload.submitTime(60f, "lb0");
        Assert.Equal(6000, ES2.Load<long>("timeTrack0"));
    }

    [Fact]
    public void ScoresThatCannotLoadAreMarkedFailed()
    {
        Boot();
        LeaderboardManagerOverload.loadScores("lb0");
        Assert.Equal(LeaderboardManagerOverload.eScoreStates.FAIL, LeaderboardManagerOverload.LoadState);
        PlayGameServices.attemptSilentAuthentication();
        LeaderboardManagerOverload.loadScores("lb0");
        Assert.Equal(LeaderboardManagerOverload.eScoreStates.LOADED, LeaderboardManagerOverload.LoadState);
        // Reading Scores puts LoadState back to NOT_LOADED, which is why the LOADED check comes
        // before it.
        Assert.Empty(LeaderboardManagerOverload.Scores);
        Assert.Equal(LeaderboardManagerOverload.eScoreStates.NOT_LOADED, LeaderboardManagerOverload.LoadState);
    }

    [Fact]
    public void TrackAchievementsUnlockAtOrUnderTheirTime()
    {
        Boot();
        RunTimeData.Instance.CurrentTrackNumber = 1;
        // The limit is inclusive: 70.01 s on track 1 unlocks nothing and 70 s unlocks id_track1,
        // while track 12 unlocks nothing even at 1 s.
        SkiAchOverload.timeTrialFinish(70.01f);
        Assert.Empty(PlayGameServices.unlocked);
        SkiAchOverload.timeTrialFinish(70f);
        RunTimeData.Instance.CurrentTrackNumber = 12;
        SkiAchOverload.timeTrialFinish(1f);
        Assert.Equal(new[] { "id_track1" }, PlayGameServices.unlocked);
    }
}
