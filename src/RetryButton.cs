/*
 * Restarts the current race. Outside season mode it just reloads the level and removes the token
 * price display. In season mode a retry costs one token, and one is bought through the IAP manager
 * when none is left. A retry from results (not _pauseButton) also rolls the season back: it
 * decrements the track, removes the race's points and drops the player's time entry.
 */
using UnityEngine;

public class RetryButton : MonoBehaviour {
	
	private const int _tokenCost = 1;

	public GameObject _sprite;
	public GameObject _price;
	public bool		  _pauseButton;

	// Use this for initialization
	void Start () {
		
		if(RunTimeData.Instance.GameMod != RunTimeData.eGameMod.SEASON)
		{
			if(_sprite != null)
			{
				GameObject.Destroy(_sprite);
			}
			if(_price != null)
			{
				GameObject.Destroy(_price);
			}
		}
	}
	
	void OnClick() {
		
		if(SkierController.Instance != null)
		{
			SkierController.Instance.Resume();
		}

		if(RunTimeData.Instance.GameMod == RunTimeData.eGameMod.PLAYONLINE || RunTimeData.Instance.GameMod == RunTimeData.eGameMod.PRACTICE)
		{
			Application.LoadLevel(Application.loadedLevel);
			return;
		}

		season();
	}

	private void season()
	{
		if(RunTimeData.Instance.Token < _tokenCost)
		{
			// Requests product 0; retryRace runs only if the callback reports success.
			TelritiaTool.IAPManager.purchaseConsumableProduct(0, tokenBought);
		}
		else
		{
			RunTimeData.Instance.Token -= _tokenCost;
			retryRace();
		}
	}

	private void retryRace()
	{
		if(!_pauseButton)
		{
			SeasonData.Instance.CurrentTrack--;
			removeMeFromScores();
		}
		
		Application.LoadLevel(Application.loadedLevel);
	}

	private void tokenBought( bool success )
	{
		if(success)
		{
			retryRace();
		}
	}

	private void removeMeFromScores()
	{
		ResultArray.incrementRanking(true);

		foreach(var res in RunTimeData.Instance.NextRaceTimes)
		{
			if(res.Key == 19)
			{
				// The list is changed during foreach only once and is followed by break, so the
				// enumerator never advances after the change.
				RunTimeData.Instance.NextRaceTimes.Remove(res);
				break;
			}
		}
	}
}
