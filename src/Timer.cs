using UnityEngine;

/// <summary>
/// Counts the level's scaled seconds until the game ends and rates them in stars.
/// </summary>
public class Timer : SingletonBehaviour<Timer> {

	public float guiTime;

	/// <summary>
	/// 3 stars within the level's target time, 2 within one and a half times it, else 1.
	/// </summary>
	public int score
	{
		get
		{
			float target = GameManager.instance.targetTimes[GameManager.instance.currentLevel];
			if(guiTime <= target)
				return 3;
			if(guiTime <= target * 1.5f)
				return 2;
			return 1;
		}
	}

	void Update()
	{
		if(!GameManager.instance.gameEnded)
			guiTime += Time.deltaTime;
	}

	public void Reset()
	{
		guiTime = 0;
	}
}
