/*
 * Sends Google Universal Analytics event hits through a lazily created singleton. Each public
 * method builds one event with a fixed category and action, a numeric value and the
 * non-interaction flag, then sends it. Every method keeps the same order: beginHit opens the
 * event, the add calls fill it, sendHit sends it.
 */
using UnityEngine;

public class Skianalytics
{

	private const string _levelCat = "track";
	private const string _IAPCat = "IAP";
	private const string _reviewCat = "review";
	private const string _timeCat = "timePlayed";
	private const string _timeSinceLastLaunch = "timeSinceLastGame";

	private const string _reachedAct = "reached";
	private const string _clickAct = "click";

	private const string _moreThan10min = "moreThan10min";
	private const string _moreThan10days = "moreThan10days";

	private const string _buttonClickLabel = "button_click";



	private GoogleUniversalAnalytics _gua;
	private static Skianalytics _instance;

	private Skianalytics()
	{
		_gua = GoogleUniversalAnalytics.Instance;
	}

	public static Skianalytics Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new Skianalytics();
			}
			return _instance;
		}
		// The public setter lets other code replace the instance; setting null makes the next read
		// build a fresh one.
		set{
			_instance = value;
		}
	}

	public void SendProgressionHit(int lvl)
	{
		_gua.beginHit(GoogleUniversalAnalytics.HitType.Event);
		_gua.addEventCategory(_levelCat);
		_gua.addEventAction(_reachedAct);
		_gua.addEventValue(lvl);
		// Non-interaction hits do not affect bounce rate, which suits these events.
		_gua.addNonInteractionHit();
		_gua.sendHit();
	}

	public void SendIAPAttempt(int id_item)
	{
		_gua.beginHit(GoogleUniversalAnalytics.HitType.Event);
		_gua.addEventCategory(_IAPCat);
		_gua.addEventAction(_clickAct);
		_gua.addEventValue(id_item);
		_gua.addNonInteractionHit();
		_gua.sendHit();
	}

	public void SendReview(bool reviewDone)
	{
		_gua.beginHit(GoogleUniversalAnalytics.HitType.Event);
		_gua.addEventCategory(_reviewCat);
		_gua.addEventAction(_clickAct);
		// The review outcome is sent as value 1 when done and 0 otherwise, under the same click
		// action as IAP attempts.
		_gua.addEventValue(reviewDone?1:0);
		_gua.addNonInteractionHit();
		_gua.sendHit();
	}

	public void SendTimeGame()
	{
		_gua.beginHit(GoogleUniversalAnalytics.HitType.Event);
		_gua.addEventCategory(_timeCat);
		_gua.addEventAction(_moreThan10min);
		_gua.addEventValue(1);
		_gua.addNonInteractionHit();
		_gua.sendHit();
	}

	public void SendLastLaunchHit()
	{
		_gua.beginHit(GoogleUniversalAnalytics.HitType.Event);
		_gua.addEventCategory(_timeSinceLastLaunch);
		_gua.addEventAction(_moreThan10days);
		_gua.addEventValue(1);
		_gua.addNonInteractionHit();
		_gua.sendHit();
	}
}
