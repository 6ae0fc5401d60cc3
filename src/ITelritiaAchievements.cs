/*
 * Contract for an achievements service: start with a list, unlock, increment, show overlay.
 */
using System.Collections.Generic;

public interface ITelritiaAchievements
{
	void Start(List<Achievement> achievementList);
	void Unlock(string name);
	void Increment(string name, int stepNb);
	void ShowOverlay();

}
