/*
 * Base class for every test class here. A static list captures each non-constant static field of
 * the game's assembly and of the ES2 assembly, together with its value. Each test's constructor
 * writes those values back, empties shared lists and dictionaries, clears Host and gives the save
 * path a fresh temporary folder, which Dispose removes. Boot, Obj, Label and TrackScene then build
 * scene objects by hand, Tap sends OnClick, and Frames, Loaded and StartRace advance Host one
 * frame at a time. Tests run one after another because they share these statics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a new run of the game: no object, every static as the program starts, and
// its own save folder.
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Built once, the first time the class is used. Reading a field with GetValue runs its type's
    /// static initializer first, so the value kept is the initialized one. Types with open generic
    /// parameters are skipped because their fields cannot be read without type arguments, and const
    /// fields are skipped because they cannot be set.
    /// </summary>
    static readonly List<(FieldInfo field, object value)> _statics = typeof(RunTimeData).Assembly.GetTypes()
        .Concat(typeof(ES2).Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral).Select(f => (f, f.GetValue(null))).ToList();

    protected GameTest()
    {
        Host.Clear();
        foreach (var (field, value) in _statics)
        {
            // Readonly statics cannot be reassigned through reflection, so they keep their object
            // and only the clearing below applies to them.
            if (!field.IsInitOnly) field.SetValue(null, value);
            // The kept value is the same collection object the game filled during the last test,
            // so resetting the reference alone would not empty it. Arrays are left out because
            // IList.Clear on an array throws.
            if (value is IList list && !(value is Array)) list.Clear();
            if (value is IDictionary dictionary) dictionary.Clear();
        }
        // A new GUID folder per test keeps save files written in one test, such as the ES2 keys
        // the season tests read, out of the next test.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "ski-tests", Guid.NewGuid().ToString());
    }

    public void Dispose()
    {
        Host.Clear();
        // Deletes recursively, and only if something created the folder during the test.
        if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
    }

    // The first scene's kept object: the services and the game's data, fields set before Awake.
    protected static GameObject Boot(Action<RunTimeData, SeasonData> setup = null)
    {
        GameObject game = new GameObject("Game");
        game.SetActive(false);
        TelritiaTool tool = game.AddComponent<TelritiaTool>();
        tool._androidKey = "key";
        tool._androidProductIdentifier = new[] { "tokens_10", "tokens_30" };
        tool._iOSProductIdentifier = new[] { "ios_10", "ios_30" };
        // Nine named achievements plus track0 to track11, 21 in all, each with the id "id_"
        // followed by its name; superstar becomes id_superstar, which the season winner test
        // expects to be unlocked.
        tool._achievements = new[] { "rookie", "newchallenger", "risingstar", "worldclassskier", "superstar", "champion",
            "skilegend", "gamereviewer", "oneofus" }.Concat(Enumerable.Range(0, 12).Select(i => "track" + i))
            .Select(n => new Achievement { _name = n, _id = "id_" + n }).ToList();
        RunTimeData data = game.AddComponent<RunTimeData>();
        // Twelve tracks, one for each scene from Track0 to Track11; the season test expects track
        // 2's name shown upper-cased as TRACK NAME 2.
        data.TrackNames = Enumerable.Range(0, 12).Select(i => "Track name " + i).ToArray();
        data.TrackNations = Enumerable.Range(0, 12).Select(i => (PlayerProfil.eNation)i).ToArray();
        SeasonData season = game.AddComponent<SeasonData>();
        // Nineteen rivals take indexes 0 to 18; the ranking tests use 19 for the player.
        season._IANames = Enumerable.Range(0, 19).Select(i => "Rival" + i).ToArray();
        // Both components of entry i equal i, so the season tests can expect rival i's time to be
        // the track time plus i seconds, e.g. 62 + 5 for entry 5 on track 2.
        season._IATimeDifference = Enumerable.Range(0, 19).Select(i => new Vector2(i, i)).ToArray();
        season._trackTimes = Enumerable.Range(0, 12).Select(i => 60f + i).ToArray();
        season._proTimeFactor = 0.9f;
        season._championTimeFactor = 0.8f;
        // The callback sees the components while the object is still inactive, so its changes are
        // in place when Awake runs on SetActive(true).
        setup?.Invoke(data, season);
        game.SetActive(true);
        return game;
    }

    // An object of the scene, its fields set before its Awake when it starts inactive.
    protected static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    protected static UILabel Label(string name, GameObject parent = null)
    {
        return Obj(name, parent).AddComponent<UILabel>();
    }

    protected static void Frames(int count, float deltaTime = 0.02f)
    {
        // Each frame advances by deltaTime; e.g. Frames(25, 0.1f) covers 2.5 s of game time.
        for (int i = 0; i < count; i++) Host.Frame(deltaTime);
    }

    protected static void Tap(Component target)
    {
        // SendMessage calls OnClick on every script of the target's GameObject, so passing any
        // component, or its Transform, reaches the button script.
        target.SendMessage("OnClick");
    }

    // Runs frames until the level loaded at the end of one.
    protected static string Loaded()
    {
        Host.Frame(0.02f);
        return Application.loadedLevelName;
    }

    // Sets a private inspector field, as the engine does from the scene.
    protected static void Set(object target, string field, object value)
    {
        // Only instance fields are looked up; a misspelt name makes GetField return null and the
        // call throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    protected class Track
    {
        public GameObject Skier, Model, Board, TimeTrial, Compare, Speed, Snow;
        public SkierController Controller;
        /// <summary>
        /// Gates[i] is the trigger collider of checkpoint number i.
        /// </summary>
        public List<BoxCollider> Gates = new List<BoxCollider>();

        /// <summary>
        /// Sends the trigger message the physics would send. This lets a test cross gates in any
        /// order, as the disqualification test does with the last one.
        /// </summary>
        public void Cross(int gate) { Skier.SendMessage("OnTriggerEnter", Gates[gate]); }
    }

    // A track scene as the game's track scenes hold it: timer, respawn, checkpoints and their end
    // boards, the time display, the slider and arrows, and the skier pitched down the slope.
    protected static Track TrackScene(int checkpoints = 3, int timeDisplayAt = -1)
    {
        Track t = new Track();
        Obj("Timer").AddComponent<TimerManager>();
        Obj("Respawn").AddComponent<RespawnManager>();
        t.Board = Obj("Board");
        t.Board.AddComponent<ResultArray>();
        Label("Time", Obj("ResultLine", t.Board));
        // Twenty rows named 0 to 19, one per racer: the 19 rivals plus the player.
        for (int i = 0; i < 20; i++)
        {
            GameObject row = Obj(i.ToString(), t.Board);
            Label("Name", row);
            Label("Time", row);
        }
        t.TimeTrial = Obj("TimeTrial");
        TimeTrialArray trial = t.TimeTrial.AddComponent<TimeTrialArray>();
        trial._time = Label("Time", t.TimeTrial);
        trial._bestTime = Label("Best", t.TimeTrial);
        trial._record = new[] { Obj("Record", t.TimeTrial) };
        Obj("FBPost", t.TimeTrial);
        // Created inactive so the end boards are assigned before CheckPointManager's Awake; the
        // time UI and the arrows below follow the same pattern.
        GameObject manager = Obj("CheckPoints", null, false);
        CheckPointManager cpm = manager.AddComponent<CheckPointManager>();
        cpm._endGameBoard = t.Board;
        cpm._endGamePO = t.TimeTrial;
        manager.SetActive(true);

        GameObject ui = Obj("TimeUI", null, false);
        CheckPointTimeUI timeUI = ui.AddComponent<CheckPointTimeUI>();
        GameObject back = Obj("Back", ui);
        back.AddComponent<TweenPosition>();
        // The chained assignment keeps BackCompare both in the UI and in Track.Compare. The
        // checkpoint comparison test reads its colour and its sibling label.
        timeUI._backCompare = t.Compare = Obj("BackCompare", back);
        t.Compare.AddComponent<UIWidget>();
        timeUI._labelCompare = Label("Compare", ui).gameObject;
        timeUI._labelTime = Label("Time", ui).gameObject;
        timeUI._flag = Obj("Flag", ui);
        timeUI._flag.AddComponent<TweenPosition>();
        ui.SetActive(true);

        GameObject slider = Obj("Slider");
        Obj("Button", Obj("Bar", slider));
        slider.AddComponent<Slider>();
        foreach (bool left in new[] { true, false })
        {
            GameObject arrow = Obj("Arrow", null, false);
            arrow.AddComponent<UISprite>();
            arrow.AddComponent<ArrowButton>()._left = left;
            arrow.SetActive(true);
        }

        t.Skier = Obj("Skier", null, false);
        t.Skier.AddComponent<CharacterController>();
        t.Model = Obj("Model", t.Skier);
        t.Model.tag = "ModelCharacter";
        t.Model.AddComponent<Animator>();
        GameObject camera = Obj("Camera", t.Skier);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        t.Controller = t.Skier.AddComponent<SkierController>();
        t.Controller._camera = camera.transform;
        t.Controller._trails = new[] { Obj("Trail").AddComponent<TrailRenderer>(), Obj("Trail").AddComponent<TrailRenderer>() };
        t.Controller._snowParticle = t.Snow = Obj("Snow", t.Skier);
        t.Snow.AddComponent<ParticleSystem>();
        t.Controller._speedDisplay = t.Speed = Obj("Speed");
        t.Speed.AddComponent<UILabel>();
        t.Skier.transform.eulerAngles = new Vector3(21, 0, 0);
        t.Skier.SetActive(true);

        // Gate i sits at z = 50(i + 1), so three gates stand at 50, 100 and 150.
        for (int i = 0; i < checkpoints; i++)
        {
            GameObject gate = Obj("Gate" + i);
            gate.transform.position = new Vector3(0, 0, 50 * (i + 1));
            GameObject cp = Obj("CP", gate, false);
            cp.layer = LayerMask.NameToLayer("checkpoint");
            t.Gates.Add(cp.AddComponent<BoxCollider>());
            CheckPoint point = cp.AddComponent<CheckPoint>();
            point._number = i;
            // Only checkpoint number timeDisplayAt shows the time; the default -1 matches none.
            point._timeDisplay = i == timeDisplayAt;
            // Every checkpoint's reference time is 30 s with a zero interval. Crossing the
            // displaying checkpoint at 40 s therefore gives the +10:00 that the season test
            // expects.
            point._time = 30;
            point._timeInterval = new Vector2(0, 0);
            cp.SetActive(true);
        }
        return t;
    }

    // Runs the 3 s start of a track scene.
    protected static void StartRace()
    {
        // 32 frames of 0.1 s make 3.2 s, just past the 3 s start.
        Frames(32, 0.1f);
    }
}
