/*
 * Maps game events to AchievementsManager calls. Season end, stat increases and the review and
 * facebook hooks unlock or advance fixed achievement ids, and a finished time trial unlocks the
 * current track's achievement when the time is within that track's limit.
 */
using static TelritiaTool;

public static class SkiAchOverload
{
	public static void seasonFinished()
	{
		AchievementsManager.Unlock("superstar");
		// Each finished season passes a step of 1 to both counters.
		AchievementsManager.Increment("champion",1);
		AchievementsManager.Increment("skilegend",1);
	}
	public static void statIncremented()
	{
		// Every stat increase asks to unlock rookie again and passes a step of 1 to three
		// counters.
		AchievementsManager.Unlock("rookie");
		AchievementsManager.Increment("newchallenger",1);
		AchievementsManager.Increment("risingstar",1);
		AchievementsManager.Increment("worldclassskier",1);
	}
	public static void review()
	{
		AchievementsManager.Unlock("gamereviewer");
	}
	public static void facebook()
	{
		AchievementsManager.Unlock("oneofus");
	}
	public static void timeTrialFinish(float playerTime)
	{
		// The track comes from RunTimeData rather than a parameter, so it must already hold the
		// finished track's number.
		switch(RunTimeData.Instance.CurrentTrackNumber)
		{
            case 0:
                // The limits use <=, so a time equal to the limit still counts; e.g. 70 on track 1
                // unlocks track1, 70.01 does not.
                if (playerTime <= 100f)
                {
                    AchievementsManager.Unlock("track0");
                }
                break;
            case 1:
                if (playerTime <= 70f)
                {
                    AchievementsManager.Unlock("track1");
                }
                break;
            case 2:
                if (playerTime <= 90f)
                {AchievementsManager.Unlock("track2");
                }
                break;
            case 3:
                if (playerTime <= 78f)
                {
                    AchievementsManager.Unlock("track3");
                }
                break;
            case 4:
                if (playerTime <= 95f)
                {
                    AchievementsManager.Unlock("track4");
                }
                break;
            case 5:
                if (playerTime <= 97f)
                {
                    AchievementsManager.Unlock("track5");
                }
                break;
            case 6:
                if (playerTime <= 100f)
                {
                    AchievementsManager.Unlock("track6");
                }
                break;
            case 7:
                if (playerTime <= 78f)
                {
                    AchievementsManager.Unlock("track7");
                }
                break;
            case 8:
                if (playerTime <= 69f)
                {
                    AchievementsManager.Unlock("track8");
                }
                break;
            case 9:
                if (playerTime <= 78f)
                {
                    AchievementsManager.Unlock("track9");
                }
                break;
            case 10:
                if (playerTime <= 70f)
                {
                    AchievementsManager.Unlock("track10");
                }
                break;
            case 11:
                if (playerTime <= 75f)
                {
                    AchievementsManager.Unlock("track11");
                }
                break;
            // Track numbers outside 0 to 11 unlock nothing.
            default:
                break;    
        }
	}
}
