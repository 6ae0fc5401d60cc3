// Stand-in for the AudioController audio kit: plays nothing, keeps what plays, the music and the
// global volume.
using System.Collections.Generic;
using UnityEngine;

public class AudioObject : MonoBehaviour { }

public static class AudioController
{
    public static readonly List<string> playing = new List<string>();
    public static string music;
    public static float globalVolume = 1f;

    // An AudioObject beside an AudioSource, as the kit gives.
    public static AudioObject Play(string audioID)
    {
        playing.Add(audioID);
        GameObject go = new GameObject(audioID);
        go.AddComponent<AudioSource>();
        return go.AddComponent<AudioObject>();
    }

    public static void Stop(string audioID) { playing.RemoveAll(id => id == audioID); }

    public static bool IsPlaying(string audioID) { return playing.Contains(audioID); }

    public static void PlayMusic(string audioID) { music = audioID; }

    public static void StopMusic() { music = null; }

    public static void SetGlobalVolume(float volume) { globalVolume = volume; }
}
