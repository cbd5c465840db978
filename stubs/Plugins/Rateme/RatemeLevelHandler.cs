// Stand-in for the rate-me plug-in: counts completed levels and asks for a rating once, when its
// fixed count is reached.
using System;
using UnityEngine;

public class RatemeLevelHandler
{
	const string CountKey = "rateme_completedLevels";
	public const int LevelsToAskRate = 3;
	static RatemeLevelHandler instance;

	public static RatemeLevelHandler GetInstance() { return instance ?? (instance = new RatemeLevelHandler()); }

	public void ResetPlayerPrefs() { PlayerPrefs.DeleteKey(CountKey); }

	public void CompleteLevel(string level, Action onShowRate)
	{
		int count = PlayerPrefs.GetInt(CountKey, 0) + 1;
		PlayerPrefs.SetInt(CountKey, count);
		if (count == LevelsToAskRate && onShowRate != null) onShowRate();
	}
}
