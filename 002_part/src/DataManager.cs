using UnityEngine;

public static class DataManager
{
	// Level i+1 is UIManager.Levels[i]; its child 1, the lock, shows above the reached level.
	public static void OnStart (int reachedLevelNumber)
	{
		GameObject[] levels = UIManager.instance.Levels;
		for (int i = 0; i < levels.Length; i++)
		{
			levels [i].transform.GetChild (1).gameObject.SetActive (i + 1 > reachedLevelNumber);
		}
	}

	// Keeps the best stars under the level's name; completing the reached level (or a later
	// one) saves it as "LevelCompleted" and opens the next. Returns the reached level.
	public static int OnLevelComplete (int reachedLevelNumber, string levelName, int stars)
	{
		PlayerPrefs.SetInt (levelName, System.Math.Max (stars, PlayerPrefs.GetInt (levelName)));
		int level = int.Parse (levelName.Substring (5));
		if (level < reachedLevelNumber)
		{
			return reachedLevelNumber;
		}
		PlayerPrefs.SetInt ("LevelCompleted", level);
		OnStart (level + 1);
		return level + 1;
	}
}
