/*
 * Drives the game's Facebook, rating and analytics features through the stub host and checks their
 * effects on labels, saved keys and the recorded lists of posts, permissions, achievements and
 * hits. The connect test runs a real HTTP listener on a free local port and reads the email that
 * the game posts to it. The score test checks that a post waits for a frame and asks for the
 * publish permission only once across two posts. The last two tests check the rating popup's
 * reward and the analytics hits for time since the last launch, progression and play time.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class FacebookTests : GameTest
{
    [Fact]
    public async Task ConnectLogsInPostsTheEmailAndLogsOut()
    {
        Boot();
        // Port 0 makes the system pick a free port; stopping at once frees it so HttpListener can
        // claim it for its prefix.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        // Started before the tap, so the game's POST is taken by this pending task.
        var request = listener.GetContextAsync();

        GameObject button = null;
        MainMenuFacebookConnect connect = null;
        UILabel label = null;
        // The main menu is loaded twice with a new connect component each time, and only the
        // second one is tapped, so a revisited menu is what gets tested.
        for (int visit = 0; visit < 2; visit++)
        {
            Application.LoadLevel("MainMenu");
            Loaded();
            button = Obj("Facebook", null, false);
            label = Label("Label", button);
            connect = button.AddComponent<MainMenuFacebookConnect>();
            connect._emailUrl = "http://127.0.0.1:" + port + "/main/fbmail";
            // Activation comes after _emailUrl is set, so whatever the component does on becoming
            // active already sees the local address.
            button.SetActive(true);
            Host.Frame(0.02f);
        }
        Tap(connect);
        // WaitAsync throws a TimeoutException if no request comes within five seconds.
        HttpListenerContext context = await request.WaitAsync(TimeSpan.FromSeconds(5));
        // The body is form URL-encoded, so the @ of the address arrives as %40.
        Assert.Equal("email=player%40example.com", await new StreamReader(context.Request.InputStream).ReadToEndAsync());
        context.Response.Close();
        listener.Stop();

        Host.Frame(0.02f);
        Assert.Equal("Logout", label.text);
        Assert.True(ES2.Load<bool>("fbc"));
        Assert.Contains("id_oneofus", PlayGameServices.unlocked);
        Assert.True(ES2.Exists("fbpub"));
        Assert.Equal(new[] { "publish_actions" }, FacebookCombo.publishPermissions);

        Tap(connect);
        Host.Frame(0.02f);
        Assert.Equal("Facebook Connect", label.text);
        Assert.False(ES2.Exists("fbpub"));
    }

    [Fact]
    public void ScorePostWaitsForLoginAndAsksPublishPermissionOnce()
    {
        Boot();
        GameObject board = Obj("Board");
        TimeTrialArray trial = board.AddComponent<TimeTrialArray>();
        trial._time = Label("Time");
        trial._bestTime = Label("Best");
        trial._record = new GameObject[0];
        // 61.2 seconds is one minute, one second and twenty hundredths, which the posted message
        // is expected to show as 01:01:20.
        trial.init(61.2f);
        FBPostScore[] posts = Enumerable.Range(0, 2).Select(i =>
        {
            FBPostScore post = Obj("FBPost", board, false).AddComponent<FBPostScore>();
            post._Done = Obj("Done");
            post.gameObject.SetActive(true);
            return post;
        }).ToArray();
        Assert.False(posts[0]._Done.activeSelf);

        Tap(posts[0]);
        // The tap alone posts nothing; the post appears only after the next frame.
        Assert.Empty(FacebookCombo.posts);
        Host.Frame(0.02f);
        Assert.Equal("I just did 01:01:20 on Track name 0 in Top Ski Racing 2014! Can you do better?", FacebookCombo.posts[0][0]);
        // posts[0] == null holds once the component is destroyed, through the stub's equality, yet
        // its _Done field can still be read.
        Assert.True(posts[0] == null && posts[0]._Done.activeSelf);
        Tap(posts[1]);
        Host.Frame(0.02f);
        Assert.Equal(2, FacebookCombo.posts.Count);
        // Two posts are made but the publish permission is asked for once.
        Assert.Single(FacebookCombo.publishPermissions);
    }

    [Fact]
    public void RatingPopupAfterTwoTracksRewardsAReview()
    {
        Boot();
        RunTimeData.Instance.TrackDone = 2;
        GameObject root = Obj("UI");
        GameObject camera = Obj("Camera", root);
        Obj("List", root).AddComponent<PlayOnlineGetScores>()._trackLBListAndroid = new System.Collections.Generic.List<string>();
        Host.Frame(0.02f);
        GameObject popup = camera.transform.GetChild(0).gameObject;
        Assert.Equal("Popup(Clone)", popup.name);
        Tap(popup.transform.FindChild("Panel/Yes"));
        Host.Frame(0.02f);
        Assert.True(popup == null);
        Assert.Equal(0, RunTimeData.Instance.TrackDone);
        Assert.Equal(6, RunTimeData.Instance.Token);
        Assert.True(ES2.Load<bool>("review"));
        Assert.Equal("review", GoogleUniversalAnalytics.sentHits.Last()["ec"]);
        Assert.Contains("id_gamereviewer", PlayGameServices.unlocked);
        Assert.Equal("market://details?id=com.telritia.skiracing", Application.openedURL);

        // A second list with two tracks done adds nothing under the camera, since the review has
        // been saved.
        RunTimeData.Instance.TrackDone = 2;
        Obj("List", root).AddComponent<PlayOnlineGetScores>()._trackLBListAndroid = new System.Collections.Generic.List<string>();
        Host.Frame(0.02f);
        Assert.Equal(0, camera.transform.childCount);
    }

    [Fact]
    public void AnalyticsSendsLastLaunchProgressionAndPlayTimeHits()
    {
        // Ten days back in UTC, plus the time the test takes, puts the first hit in the
        // moreThan10days bucket.
        ES2.Save(DateTime.Now.ToUniversalTime().AddDays(-10).ToString(), "lastLaunch");
        Boot();
        Host.Frame(0.02f);
        SeasonData.Instance.RaceFinished(new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, int>>());
        // A single 600-second frame is the play time the moreThan10min hit reports.
        Host.Frame(600f);
        Frames(5);
        // Each hit is read as event category, action, value and non-interaction flag, and every
        // one is expected with ni set to 1.
        Assert.Equal(new[] { "timeSinceLastGame moreThan10days 1 1", "track reached 0 1", "timePlayed moreThan10min 1 1" },
            GoogleUniversalAnalytics.sentHits.Select(h => h["ec"] + " " + h["ea"] + " " + h["ev"] + " " + h["ni"]));
    }
}
