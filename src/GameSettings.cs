/*
 * Keeps the sound and music switches in a lazily created singleton that loads both from ES2
 * storage when built and saves both after every toggle. Toggling music also starts the theme track
 * or stops the music.
 */
using UnityEngine;

public class GameSettings
{
	//id titre original
	private const string _theme = "theme";

	private const string _idSaveSounds = "soundsPrefs";
	private const string _idSaveMusic = "musicPrefs";

	private bool _soundsOn = true;
	private bool _musicOn = true;

	private static GameSettings _instance;

	public GameSettings(){
		Load ();
	}

	public static GameSettings Instance {
		get {
			if (_instance == null) {
				_instance = new GameSettings();
			}
			return _instance;
		} 
		private set {
			_instance = value;		
		}
	}

	public void ToggleMusic(){
		_musicOn = !_musicOn;
		if (_musicOn) {
			// Music is started here only when toggled on; the sound switch has no playback side
			// effect.
			AudioController.PlayMusic (_theme);
		} else {
			AudioController.StopMusic ();
		}
		Save();
	}

	public void ToggleSound(){
		_soundsOn = !_soundsOn;
		Save();
	}


	public bool IsMusicOn ()
	{
		return _musicOn;
	}
	public bool IsSoundsOn ()
	{
		return _soundsOn;
	}

	private void Save(){
		ES2.Save<bool>(_soundsOn,_idSaveSounds);
		ES2.Save<bool>(_musicOn,_idSaveMusic);
	}

	/// <summary>
	/// A key missing from storage leaves that switch at its default of on.
	/// </summary>
	private void Load(){
		if(ES2.Exists(_idSaveMusic)){
			_musicOn = ES2.Load<bool>(_idSaveMusic);
		}
		if(ES2.Exists(_idSaveSounds)){
			_soundsOn = ES2.Load<bool>(_idSaveSounds);
		}
	}
}
