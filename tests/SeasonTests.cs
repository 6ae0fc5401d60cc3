/*
 * Season mode from end to end. Booting writes a new season to the save, and races launched from
 * the Season scene are timed against the rivals. Place points are added to the ranking, and the
 * last race leads to the Result scene, rewards and promotion. Other tests cover pausing, paid
 * retries, giving up, disqualification and time formatting; Rows and Cell build and read the
 * 20-row tables that the display scripts fill.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SeasonTests : GameTest
{
    /// <summary>
    /// Adds T to a new active object with the given name.
    /// </summary>
    static T OnNew<T>(string name) where T : MonoBehaviour, new() { return Obj(name).AddComponent<T>(); }

    /// <summary>
    /// Rows are named 00 to 19, and each holds one label per given name.
    /// </summary>
    static void Rows(GameObject table, params string[] labels)
    {
        for (int i = 0; i < 20; i++)
        {
            GameObject row = Obj(i.ToString("00"), table);
            foreach (string label in labels) Label(label, row);
        }
    }

    /// <summary>
    /// Reads the label text at row/label under the table; a missing path makes FindChild return
    /// null and the call throw.
    /// </summary>
    static string Cell(GameObject table, string row, string label)
    {
        return table.transform.FindChild(row + "/" + label).GetComponent<UILabel>().text;
    }

    // A season race launched from the Season scene, past its start.
    static Track SeasonRace()
    {
        Boot();
        Host.Frame(0.02f);
        Tap(OnNew<SeasonLaunchTrack>("Go"));
        Loaded();
        Track track = TrackScene();
        StartRace();
        return track;
    }

    [Fact]
    public void SeasonIsMadeSavedLoadedWithAnUnfinishedRaceAndShown()
    {
        // The first frame saves season info 0;0 and a 20-entry ranking. RaceFinished then gives
        // the player (index 19) 150 points and rival 3 80 points, and WasinTrack marks a race as
        // still running.
        Boot();
        Host.Frame(0.02f);
        Assert.Equal("0;0", ES2.Load<string>("ssninfo"));
        Assert.Equal(20, ES2.LoadDictionary<int, int>("ssnrkg").Count);
        SeasonData.Instance.RaceFinished(new List<KeyValuePair<int, int>> { new(19, 150), new(3, 80) });
        RunTimeData.Instance.WasinTrack = true;

        // Clearing Host and booting again loads the season from the save. After the frame,
        // WasinTrack is off and CurrentTrack is 2. Rival 3 has risen from 80 to 130 while the
        // player keeps 150.
        Host.Clear();
        Boot();
        UILabel trackName = OnNew<UILabel>("Name");
        trackName.gameObject.AddComponent<SeasonInitTrackName>();
        UISprite flag = OnNew<UISprite>("Flag");
        flag.gameObject.AddComponent<SeasonInitTrackFlag>();
        UILabel level = OnNew<UILabel>("Level");
        level.gameObject.AddComponent<SeasonDisplayLevel>();
        GameObject ranking = Obj("Ranking", null, false);
        Rows(ranking, "Name", "Points");
        ranking.AddComponent<SeasonDisplayRanking>();
        ranking.SetActive(true);
        GameObject table = Obj("Table", null, false);
        Rows(table, "Position", "Name", "Points");
        table.AddComponent<SeasonRankingDisplay>();
        table.SetActive(true);
        Host.Frame(0.02f);

        Assert.False(RunTimeData.Instance.WasinTrack);
        Assert.Equal(2, SeasonData.Instance.CurrentTrack);
        // Track 2's name and nation come from Boot's tables, and the level starts at ROOKIE.
        Assert.Equal("TRACK NAME 2", trackName.text);
        Assert.Equal("flag_australia", flag.spriteName);
        Assert.Equal("ROOKIE", level.text);
        Assert.Equal(new[] { "You", "150" }, new[] { Cell(ranking, "00", "Name"), Cell(ranking, "00", "Points") });
        Assert.Equal(new[] { "#2", "Rival3", "130" }, new[] { Cell(table, "01", "Position"), Cell(table, "01", "Name"), Cell(table, "01", "Points") });
        Assert.Equal("100", Cell(table, "02", "Points"));

        Tap(OnNew<SeasonLaunchTrack>("Go"));
        Assert.Equal("Track2", Loaded());
        Assert.Equal(RunTimeData.eGameMod.SEASON, RunTimeData.Instance.GameMod);
        // Entry 5 is 67: track 2's time of 62 plus a difference of 5.
        Assert.Equal(62f + 5, RunTimeData.Instance.NextRaceTimes[5].Value);
        Assert.True(RunTimeData.Instance.WasinTrack);
    }

    [Fact]
    public void LastSeasonRaceIsTimedRankedScoredAndLeadsToTheResult()
    {
        Boot();
        Host.Frame(0.02f);
        // Track 11 is the last one, and the scene's checkpoint 1 shows the time.
        SeasonData.Instance.CurrentTrack = 11;
        Tap(OnNew<SeasonLaunchTrack>("Go"));
        Assert.Equal("Track11", Loaded());
        Track track = TrackScene(3, 1);
        StartRace();

        track.Cross(0);
        TimerManager.Instance.ElaspedTime = 40f;
        track.Cross(1);
        // Checkpoint 1 crossed at 40 s, against its 30 s reference, shows +10:00 on a red backing.
        Assert.Equal("+10:00", track.Compare.transform.parent.parent.FindChild("Compare").GetComponent<UILabel>().text);
        Assert.Equal(Color.red, track.Compare.GetComponent<UIWidget>().color);
        TimerManager.Instance.ElaspedTime = 75.5f;
        track.Cross(2);
        Frames(25, 0.1f);

        Assert.True(track.Board.activeSelf);
        // Rival 0 finishes in 71 s (60 + 11 + 0), shown as 01:11:00. At 75.5 s the player is
        // behind rivals 0 to 4 (71 to 75 s) and takes row 5, sixth place, worth 40 points. The
        // season is then clear.
        Assert.Equal(new[] { "Rival0", "01:11:00" }, new[] { Cell(track.Board, "0", "Name"), Cell(track.Board, "0", "Time") });
        Assert.Equal(new[] { "You", "01:15:50" }, new[] { Cell(track.Board, "5", "Name"), Cell(track.Board, "5", "Time") });
        Assert.Contains(new KeyValuePair<int, int>(19, 40), SeasonData.Instance.Ranking);
        Assert.True(SeasonData.Instance.SeasonClear);
        Assert.False(RunTimeData.Instance.WasinTrack);

        WinToken token = OnNew<WinToken>("Token");
        Tap(token);
        Tap(token);
        // From the starting 3 tokens, two taps bring the count to 4, so the win token counts once.
        Assert.Equal(4, RunTimeData.Instance.Token);
        Tap(OnNew<NextButton>("Next"));
        Assert.Equal("Result", Loaded());
    }

    [Fact]
    public void SeasonWinnerIsRewardedPromotedAndANewSeasonStarts()
    {
        Boot();
        Host.Frame(0.02f);
        // The player wins the season 100 to 80. The Result scene shows the podium, rewards 5
        // tokens (3 + 5 = 8), promotes the player to PRO, saves season 1;0 at track 0 and unlocks
        // id_superstar.
        SeasonData.Instance.RaceFinished(new List<KeyValuePair<int, int>> { new(19, 100), new(0, 80) });
        SeasonData.Instance.SeasonClear = true;
        Application.LoadLevel("Result");
        Loaded();
        Obj("Camera");
        SeasonResultLogic result = Obj("Result", null, false).AddComponent<SeasonResultLogic>();
        result._first = Label("First");
        result._second = Label("Second");
        result._third = Label("Third");
        result._reward = Label("Reward");
        result.gameObject.SetActive(true);
        Host.Frame(0.02f);

        Assert.Equal("You\n100 points", result._first.text);
        Assert.Equal("Rival0\n80 points", result._second.text);
        Assert.Equal("Reward: 5", result._reward.text);
        Assert.Equal(8, RunTimeData.Instance.Token);
        Assert.Equal(PlayerProfil.eLevel.PRO, RunTimeData.Instance.Profil.Level);
        Assert.Equal(PlayerProfil.eLevel.PRO, SeasonData.Instance.Level);
        Assert.Equal(0, SeasonData.Instance.CurrentTrack);
        Assert.False(SeasonData.Instance.SeasonClear);
        Assert.Equal("1;0", ES2.Load<string>("ssninfo"));
        Assert.Contains("id_superstar", PlayGameServices.unlocked);

        // The promotion popup is placed under the Camera object. Its text is filled a frame later,
        // and Close destroys it.
        GameObject popup = GameObject.Find("Camera").transform.GetChild(0).gameObject;
        Assert.Equal("PopupUpgrade(Clone)", popup.name);
        Host.Frame(0.02f);
        Assert.Equal("Congratulations!\nYou are now in the pro league", popup.transform.FindChild("Text").GetComponent<UILabel>().text);
        Tap(popup.transform.FindChild("Close"));
        Host.Frame(0.02f);
        Assert.True(popup == null);
    }

    [Theory]
    [InlineData(1, "Reward: 3", 6)]
    [InlineData(2, "Reward: 2", 5)]
    public void SeasonPodiumGetsTheRewardItShows(int ahead, string reward, int tokens)
    {
        Boot();
        Host.Frame(0.02f);
        // The rivals ahead score 100 each and the player 50. Second place gives 3 tokens (3 + 3 =
        // 6) and third place gives 2 (3 + 2 = 5).
        SeasonData.Instance.RaceFinished(Enumerable.Range(0, ahead).Select(i => new KeyValuePair<int, int>(i, 100)).Append(new(19, 50)).ToList());
        UILabel label = Label("Reward");
        SeasonData.Instance.ClearTheSeason(Label("First"), Label("Second"), Label("Third"), label);
        Assert.Equal(reward, label.text);
        Assert.Equal(tokens, RunTimeData.Instance.Token);
    }

    [Fact]
    public void RaceMenuPausesRetriesForATokenAndGivesUp()
    {
        Track track = SeasonRace();
        // Pausing freezes the timer and the skier and shows the panel; tapping again resumes.
        PauseButton pause = OnNew<PauseButton>("Pause");
        pause._pausePanel = Obj("Panel", null, false);
        pause._pauseReplayPanel = Obj("ReplayPanel", null, false);
        Tap(pause);
        float time = TimerManager.Instance.ElaspedTime;
        Frames(5);
        Assert.True(track.Controller.IsPaused());
        Assert.Equal(time, TimerManager.Instance.ElaspedTime);
        Assert.True(pause._pausePanel.activeSelf);
        Tap(pause);
        Frames(5);
        Assert.False(pause._pausePanel.activeSelf);
        Assert.True(TimerManager.Instance.ElaspedTime > time);

        RetryButton fromPause = OnNew<RetryButton>("Retry");
        fromPause._pauseButton = true;
        // A retry from the pause menu reloads Track0 for one token, 3 to 2, and the season stays
        // on track 0.
        Tap(fromPause);
        Assert.Equal("Track0", Loaded());
        Assert.True(track.Skier == null);
        Assert.Equal(2, RunTimeData.Instance.Token);
        Assert.Equal(0, SeasonData.Instance.CurrentTrack);

        track = TrackScene();
        StartRace();
        // At 59.5 s the player beats every rival, since their times start at 60 s, and gets 100
        // points; CurrentTrack moves to 1. A retry after the finish costs another token, takes the
        // points back and returns to track 0.
        TimerManager.Instance.ElaspedTime = 59.5f;
        track.Cross(0); track.Cross(1); track.Cross(2);
        Frames(25, 0.1f);
        Assert.Equal(1, SeasonData.Instance.CurrentTrack);
        Assert.Contains(new KeyValuePair<int, int>(19, 100), SeasonData.Instance.Ranking);
        Tap(OnNew<RetryButton>("Retry"));
        Assert.Equal("Track0", Loaded());
        Assert.Equal(1, RunTimeData.Instance.Token);
        Assert.Equal(0, SeasonData.Instance.CurrentTrack);
        Assert.All(SeasonData.Instance.Ranking, r => Assert.Equal(0, r.Value));

        track = TrackScene();
        StartRace();
        // With no tokens the retry does nothing: the frame passes and the skier is still there.
        RunTimeData.Instance.Token = 0;
        Tap(OnNew<RetryButton>("Retry"));
        Host.Frame(0.02f);
        Assert.True(track.Skier != null);

        // With IAP.purchasesPay set, the retry goes ahead. After the next finish and retry the
        // state is 0 tokens, track 0 and no points.
        IAP.purchasesPay = true;
        fromPause = OnNew<RetryButton>("Retry");
        fromPause._pauseButton = true;
        Tap(fromPause);
        Assert.Equal("Track0", Loaded());
        Assert.Equal(0, SeasonData.Instance.CurrentTrack);
        Assert.All(SeasonData.Instance.Ranking, r => Assert.Equal(0, r.Value));
        track = TrackScene();
        StartRace();
        TimerManager.Instance.ElaspedTime = 59.5f;
        track.Cross(0); track.Cross(1); track.Cross(2);
        Frames(25, 0.1f);
        Tap(OnNew<RetryButton>("Retry"));
        Assert.Equal("Track0", Loaded());
        Assert.Equal((0, 0), (RunTimeData.Instance.Token, SeasonData.Instance.CurrentTrack));
        Assert.All(SeasonData.Instance.Ranking, r => Assert.Equal(0, r.Value));
        track = TrackScene();
        StartRace();

        // Reversing the differences makes rival 18 the fastest (difference 0) and rival 0 the
        // slowest (18). Giving up scores the player 0, rival 18 100 and rival 0 0, and the season
        // moves on to track 1.
        SeasonData.Instance._IATimeDifference = SeasonData.Instance._IATimeDifference.Reverse().ToArray();
        Tap(OnNew<GiveupButton>("Giveup"));
        Assert.Equal("Season", Loaded());
        Assert.Equal(1, SeasonData.Instance.CurrentTrack);
        Assert.Contains(new KeyValuePair<int, int>(19, 0), SeasonData.Instance.Ranking);
        Assert.Contains(new KeyValuePair<int, int>(18, 100), SeasonData.Instance.Ranking);
        Assert.Contains(new KeyValuePair<int, int>(0, 0), SeasonData.Instance.Ranking);
    }

    [Fact]
    public void PointsGoByPlaceAndARetryTakesThemBack()
    {
        Boot();
        Host.Frame(0.02f);
        // The player (19) has the best time, 60 s, and rival 19 - i is i seconds behind. Places 1
        // to 10 earn 100, 80, 60, 50, 45, 40, 36, 32, 29 and 26, and 11th place earns 0. Passing
        // true takes all of the points back.
        RunTimeData.Instance.NextRaceTimes = Enumerable.Range(0, 20).Select(i => new KeyValuePair<int, float>(19 - i, 60f + i)).ToList();
        ResultArray.incrementRanking();
        int[] points = { 100, 80, 60, 50, 45, 40, 36, 32, 29, 26, 0 };
        for (int i = 0; i < 11; i++) Assert.Contains(new KeyValuePair<int, int>(19 - i, points[i]), SeasonData.Instance.Ranking);
        ResultArray.incrementRanking(true);
        Assert.All(SeasonData.Instance.Ranking, r => Assert.Equal(0, r.Value));
    }

    [Fact]
    public void LastCheckpointOutOfOrderIsACrashInASeasonAndAnArrivalInPractice()
    {
        Track track = SeasonRace();
        ResultArray.TokenWin = true;
        // Crossing the last gate first in a season race counts as a crash. The player is listed
        // last as disqualified, loses the token win and scores 0.
        track.Cross(2);
        Frames(25, 0.1f);
        Assert.Equal(new[] { "You", "disqualified" }, new[] { Cell(track.Board, "19", "Name"), Cell(track.Board, "19", "Time") });
        Assert.False(ResultArray.TokenWin);
        Assert.Contains(new KeyValuePair<int, int>(19, 0), SeasonData.Instance.Ranking);

        // Practice opens the next track, Track1. There the same out-of-order crossing ends the
        // run, and 2.5 s later the Season scene is back.
        Tap(OnNew<SeasonLaunchPractice>("Practice"));
        Assert.Equal("Track1", Loaded());
        Assert.Equal(RunTimeData.eGameMod.PRACTICE, RunTimeData.Instance.GameMod);
        track = TrackScene();
        StartRace();
        track.Cross(2);
        Frames(25, 0.1f);
        Assert.Equal("Season", Application.loadedLevelName);
    }

    [Fact]
    public void TimesAreShownAsMinutesSecondsHundredthsOrSeconds()
    {
        // 83.456 s is 1 minute, 23 seconds and 45.6 hundredths; the hundredths are cut to 45, not
        // rounded. The seconds form puts all 83 seconds first.
        Assert.Equal("01:23:45", ResultArray.getTimeInString(83.456f));
        Assert.Equal("83:45", ResultArray.getTimeInStringInSeconds(83.456f));
    }
}
