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
    static readonly List<(FieldInfo field, object value)> _statics = typeof(RunTimeData).Assembly.GetTypes()
        .Concat(typeof(ES2).Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral).Select(f => (f, f.GetValue(null))).ToList();

    protected GameTest()
    {
        Host.Clear();
        foreach (var (field, value) in _statics)
        {
            if (!field.IsInitOnly) field.SetValue(null, value);
            if (value is IList list && !(value is Array)) list.Clear();
            if (value is IDictionary dictionary) dictionary.Clear();
        }
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "ski-tests", Guid.NewGuid().ToString());
    }

    public void Dispose()
    {
        Host.Clear();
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
        tool._achievements = new[] { "rookie", "newchallenger", "risingstar", "worldclassskier", "superstar", "champion",
            "skilegend", "gamereviewer", "oneofus" }.Concat(Enumerable.Range(0, 12).Select(i => "track" + i))
            .Select(n => new Achievement { _name = n, _id = "id_" + n }).ToList();
        RunTimeData data = game.AddComponent<RunTimeData>();
        data.TrackNames = Enumerable.Range(0, 12).Select(i => "Track name " + i).ToArray();
        data.TrackNations = Enumerable.Range(0, 12).Select(i => (PlayerProfil.eNation)i).ToArray();
        SeasonData season = game.AddComponent<SeasonData>();
        season._IANames = Enumerable.Range(0, 19).Select(i => "Rival" + i).ToArray();
        season._IATimeDifference = Enumerable.Range(0, 19).Select(i => new Vector2(i, i)).ToArray();
        season._trackTimes = Enumerable.Range(0, 12).Select(i => 60f + i).ToArray();
        season._proTimeFactor = 0.9f;
        season._championTimeFactor = 0.8f;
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
        for (int i = 0; i < count; i++) Host.Frame(deltaTime);
    }

    protected static void Tap(Component target)
    {
        target.SendMessage("OnClick");
    }

    // Runs frames until the level loaded at the end of one.
    protected static string Loaded()
    {
        Host.Frame(0.02f);
        return Application.loadedLevelName;
    }
}
