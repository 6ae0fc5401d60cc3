/*
 * Shows on-screen debug messages for a limited time. Log stores a message with its seconds left in
 * a static dictionary. Update counts each entry down by the frame time and drops it at zero. OnGUI
 * draws the remaining messages as stacked text boxes.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIDebug : MonoBehaviour
{
    static Dictionary<string, float> _debug;

    void Awake()
    {
        DontDestroyOnLoad(this);
        if (_debug == null)
            _debug = new Dictionary<string, float>();
    }

    void Update()
    {
        Dictionary<string, float> newdic = new Dictionary<string, float>();
        foreach(KeyValuePair<string, float> f in _debug)
        {
            // An entry with 0.01 seconds left and a deltaTime of 0.02 fails this test and is
            // dropped, so every message disappears once its time reaches zero.
            if (f.Value - Time.deltaTime > 0)
                newdic[f.Key] = f.Value - Time.deltaTime;
        }

        _debug = newdic;
    }

    public void OnGUI()
    {
        int i = 0;
        foreach(KeyValuePair<string, float> f in _debug)
        {

            if (f.Key.Length > 90)
            {
                // Messages over 90 characters get a 64-pixel-high box and advance i twice, taking
                // two 32-pixel rows.
                GUI.TextArea(new Rect(0.0f, (i++) * 32, 900.0f, 64), f.Key);
            }
            else
                GUI.TextArea(new Rect(0.0f, i * 32, 300.0f, 32), f.Key);
            ++i;
        }
    }

    public static void Log(string message, float duration = 10.0f)
    {
        // Log can run before any UIDebug Awake, so it creates the dictionary itself. Logging the
        // same message again resets its time.
        if (_debug == null)
            _debug = new Dictionary<string, float>();
        _debug[message] = duration;
    }
}
