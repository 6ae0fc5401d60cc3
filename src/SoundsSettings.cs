/*
 * Shows the music and sound on/off sprites from GameSettings, and flips each setting through its
 * public method.
 */
using UnityEngine;

public class SoundsSettings : MonoBehaviour
{
    [SerializeField]
    private UISprite _music;

    [SerializeField]
    private UISprite _sounds;

    [SerializeField]
    private string _musicOnSpriteName;

    [SerializeField]
    private string _musicOffSpriteName;

    [SerializeField]
    private string _soundsOnSpriteName;

    [SerializeField]
    private string _soundsOffSpriteName;
    
    // Use this for initialization
    void Start()
    {
        Refresh();
    }

    private void Refresh()
    {
        _music.spriteName = GameSettings.Instance.IsMusicOn() ? _musicOnSpriteName : _musicOffSpriteName;
        _sounds.spriteName = GameSettings.Instance.IsSoundsOn() ? _soundsOnSpriteName : _soundsOffSpriteName;
    }

    /// <summary>
    /// Flips the sound setting either way, then refreshes both sprites to match the new state.
    /// </summary>
    public void EnableSounds()
    {
        GameSettings.Instance.ToggleSound();
        Refresh();
    }

    /// <summary>
    /// Same pattern as EnableSounds, applied to the music setting.
    /// </summary>
    public void EnableMusic()
    {
        GameSettings.Instance.ToggleMusic();
        Refresh();
    }
}
