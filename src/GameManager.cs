/*
 * Keeps the player's settings, chosen mode, car and level, and progress per car and level, which
 * is stored in PlayerPrefs under keys such as "Score1_2". Awake loads the progress once, and each
 * scene load runs LevelLoaded to reset the round state and crash protections. AirPlaneBehaviour
 * ends a round through GameOver, which records a win, saves it, and tells the camera and GUI.
 * Pause and Resume set Time.timeScale, which stops or restarts Timer's scaled count.
 */
using UnityEngine;

/// <summary>
/// Holds the settings, the player's choices and progress, and runs pause and game over. The first
/// instance survives scene loads; copies created by later scene loads are destroyed at once.
/// </summary>
public class GameManager : SingletonBehaviour<GameManager> {

	public class Settings
	{
		public bool wheelSteering = true;
		public bool buttonSteering;
		public bool tiltSteering;
		public bool muteMusic;
		public bool muteFX;
		public bool rightHanded = true;
	}

	public enum GameModes { normal, fun, kids, baby }
	public enum AdsPos { MainMenu, FreeGames }

	public Settings settings = new Settings();

	public GameModes selectedMode;
	public int selectedCar;
	public int currentLevel;
	public int levels = 10;
	public int cars = 3;
	/// <summary>
	/// Indexed by currentLevel from 0, so it needs at least `levels` entries.
	/// </summary>
	public float[] targetTimes = { 60, 70, 80, 90, 100, 110, 120, 130, 140, 150 };

	public bool inGame;
	public bool gameEnded;
	public bool win;
	public bool everythingSet;

	/// <summary>
	/// Indexed [car][level], with sizes taken from cars and levels when Awake runs.
	/// </summary>
	public int[][] levelsUnlocked;
	public int[][] levelScores;
	public int[][] levelStars;
	public float[][] levelTimes;

	public int crashProtectionsFromMode;
	public bool crashProtectionBought;

	void Awake()
	{
		// A later copy is destroyed at once and returns before loading anything, so only the first
		// instance holds progress.
		if(_instance != null && _instance != this)
		{
			DestroyImmediate(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);

		levelsUnlocked = new int[cars][];
		levelScores = new int[cars][];
		levelStars = new int[cars][];
		levelTimes = new float[cars][];
		for(int car = 0; car < cars; car++)
		{
			levelsUnlocked[car] = new int[levels];
			levelScores[car] = new int[levels];
			levelStars[car] = new int[levels];
			levelTimes[car] = new float[levels];
			for(int level = 0; level < levels; level++)
			{
				string key = car + "_" + level;
				// Level 0 of each car defaults to unlocked; for example, car 1 level 2 reads
				// "Unlocked1_2".
				levelsUnlocked[car][level] = PlayerPrefs.GetInt("Unlocked" + key, level == 0 ? 1 : 0);
				levelScores[car][level] = PlayerPrefs.GetInt("Score" + key);
				levelStars[car][level] = PlayerPrefs.GetInt("Stars" + key);
				levelTimes[car][level] = PlayerPrefs.GetFloat("Time" + key);
			}
		}
		everythingSet = true;

		// Awake runs the same reset that OnLevelWasLoaded runs on later loads.
		LevelLoaded();
	}

	void OnLevelWasLoaded(int level)
	{
		LevelLoaded();
	}

	void LevelLoaded()
	{
		inGame = Application.loadedLevelName != "menu" && Application.loadedLevelName != "loading";
		gameEnded = false;
		win = false;
		Time.timeScale = 1;

		// Defaults are 1 for normal, 3 for fun, 5 for kids and -1 for baby. A value saved under
		// "ProtectionFromMode" plus the mode takes precedence.
		int protections = 1;
		switch(selectedMode)
		{
		case GameModes.fun:
			protections = 3;
			break;
		case GameModes.kids:
			protections = 5;
			break;
		case GameModes.baby:
			protections = -1;
			break;
		}
		crashProtectionsFromMode = PlayerPrefs.GetInt("ProtectionFromMode" + selectedMode, protections);
		crashProtectionBought = PlayerPrefs.GetInt("ProtectionBought") == 1;
	}

	public void SaveProgress()
	{
		for(int car = 0; car < cars; car++)
		{
			for(int level = 0; level < levels; level++)
			{
				string key = car + "_" + level;
				PlayerPrefs.SetInt("Unlocked" + key, levelsUnlocked[car][level]);
				PlayerPrefs.SetInt("Score" + key, levelScores[car][level]);
				PlayerPrefs.SetInt("Stars" + key, levelStars[car][level]);
				PlayerPrefs.SetFloat("Time" + key, levelTimes[car][level]);
			}
		}
	}

	public bool IsModeUnlocked(GameModes mode)
	{
		return mode == GameModes.normal || PlayerPrefs.GetInt("Mode" + mode) == 1;
	}

	public void UnlockMode(GameModes mode)
	{
		PlayerPrefs.SetInt("Mode" + mode, 1);
	}

	public void Pause()
	{
		Time.timeScale = 0;
		BoatManager.instance.currentBoat.SoundOff();
	}

	public void Resume()
	{
		Time.timeScale = 1;
		BoatManager.instance.currentBoat.SoundOn();
	}

	/// <summary>
	/// A win keeps the best stars, score and time of the level and unlocks the next one.
	/// </summary>
	public void GameOver(bool win)
	{
		gameEnded = true;
		this.win = win;

		if(win)
		{
			int car = selectedCar;
			int level = currentLevel;
			float time = Timer.instance.guiTime;

			levelStars[car][level] = Mathf.Max(levelStars[car][level], Timer.instance.score);
			// With a target of 60 s and a time of 48 s, the score is 6000 / 48 = 125. Times under
			// 1 s divide by 1.
			levelScores[car][level] = Mathf.Max(levelScores[car][level], (int)(targetTimes[level] * 100 / Mathf.Max(1, time)));
			// A stored time of 0 means no time has been recorded yet.
			if(levelTimes[car][level] == 0 || time < levelTimes[car][level])
				levelTimes[car][level] = time;
			// Winning the last level (index 9) unlocks nothing more.
			if(level + 1 < levels)
				levelsUnlocked[car][level + 1] = 1;
			SaveProgress();
		}

		// Reached on both a win and a loss.
		Camera.main.GetComponent<CamSmoothFollow>().GameOver();
		GUIController.instance.GameOver(win);
	}

	public void MusicToggle()
	{
		audio.mute = settings.muteMusic;
	}

	public void showAds(AdsPos pos)
	{
		Ads.ShowAd(pos.ToString());
	}

	public void showBanner()
	{
		Ads.ShowBanner();
	}

	public void hideBanner()
	{
		Ads.HideBanner();
	}
}
