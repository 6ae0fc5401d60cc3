/*
 * Static pass-through to ES2 storage. Each method forwards its arguments unchanged to the ES2
 * method of the same kind, so callers depend on this class instead of on ES2.
 */
using System.Collections.Generic;

public class TelritiaSave
{
    public static bool Exists(string name)
    {
        return ES2.Exists(name);
    }

    public static void Save<T>(T param, string name)
    {
        ES2.Save(param, name);
    }

    /// <summary>
    /// Separate array, list and dictionary overloads make each call bind to ES2's matching
    /// collection overload rather than the single-value one.
    /// </summary>
    public static void Save<T>(T[] param, string name)
    {
        ES2.Save(param, name);
    }

    public static void Save<T>(List<T> param, string name)
    {
        ES2.Save(param, name);
    }

    public static void Save<T, K>(Dictionary<T, K> param, string name)
    {
        ES2.Save(param, name);
    }

    public static T Load<T>(string name)
    {
        return ES2.Load<T>(name);
    }

    public static T[] LoadArray<T>(string name)
    {
        return ES2.LoadArray<T>(name);
    }

    public static List<T> LoadList<T>(string name)
    {
        return ES2.LoadList<T>(name);
    }

    public static Dictionary<T, K> LoadDictionnary<T, K>(string name)
    {
        return ES2.LoadDictionary<T, K>(name);
    }
}
