// Stand-in for the Easy Save 2 plug-in: each key is one JSON file under
// Application.persistentDataPath, so saves outlive the program.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
    static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };

    static string PathOf(string key) { return Path.Combine(Application.persistentDataPath, key); }

    public static bool Exists(string key) { return File.Exists(PathOf(key)); }

    public static void Delete(string key) { File.Delete(PathOf(key)); }

    public static void Save<T>(T param, string key)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(PathOf(key), JsonSerializer.Serialize(param, _options));
    }

    public static void Save<T>(T[] param, string key) { Save<T[]>(param, key); }

    public static void Save<T>(List<T> param, string key) { Save<List<T>>(param, key); }

    public static void Save<K, V>(Dictionary<K, V> param, string key) { Save<Dictionary<K, V>>(param, key); }

    public static T Load<T>(string key) { return JsonSerializer.Deserialize<T>(File.ReadAllText(PathOf(key)), _options); }

    public static T[] LoadArray<T>(string key) { return Load<T[]>(key); }

    public static List<T> LoadList<T>(string key) { return Load<List<T>>(key); }

    public static Dictionary<K, V> LoadDictionary<K, V>(string key) { return Load<Dictionary<K, V>>(key); }
}
