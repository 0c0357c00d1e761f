/*
 * Runs the game's menus and in-game UI as one object that is kept across scene loads. Each Enter
 * method hides every panel, shows one panel and slides it in, and main screens are stored in
 * currentMenu so that shop and settings can return to them. Level loads set Loader.levelToLoad
 * (level index plus one, or 0 for the menu) and then switch to the "loading" scene. On Start the
 * level grid is turned into a name-sorted list whose positions are the level indices used against
 * GameManager's per-car unlock, score and star arrays. The second class places a HUD object in
 * front of the main camera and parents it to the camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GUIController : SingletonBehaviour<GUIController> {

	public UIRoot uiRoot;
	public GameObject loadingScreenSprite;

	public GameObject failSplash;

	public GameObject panelChooseRide;
	public GameObject panelChooseMode;
	public GameObject panelLevels;
	public GameObject panelSettings;
	public GameObject panelPause;
	public GameObject panelSummary;
	public GameObject panelSummaryFailed;
	public GameObject panelGame;
	public GameObject panelShop;
	public GameObject panelUnlockLevel;
	public GameObject panelAdNotAvailable;
	public GameObject panelContinue;
	public GameObject panelBuyContinue;
	public GameObject panelSteerSetting;



	/// <summary>
	/// Screen to return to from shop, settings and the level list; LeaveShop and LeaveSettings
	/// reactivate it, so an Enter method that sets it must have run first.
	/// </summary>
	private GameObject currentMenu;
	private bool multiplayerGame;

	public UILabel smallLevel;
	public UILabel bigLevel;
	public UILabel summaryLevelNumber;
	public UILabel summaryBestTime;
	public UILabel summaryTime;
	public UILabel summaryTargetTime;
	public UILabel summaryScore;
	public UISprite[] summaryStars;

	public UILabel summaryFailedBestTime;
	public UILabel summaryFailedTargetTime;
	public UILabel summaryFailedLevelNumber;

	public UILabel protectionsFromGameModeLabel;

	public UILabel []worldRanks;

	//Landing Parameters
	public GameObject landingInfo;

	/// <summary>
	/// Level-grid entries in sorted order; entry i is level i, matching index i in the GameManager
	/// arrays for the selected car.
	/// </summary>
	List<Level> levels = new List<Level>();

	public Transform levelGrid;

	[HideInInspector]
	public Timer timer;

	/// <summary>
	/// Records whether the ad-unavailable panel came from the continue flow, so closing it reopens
	/// the buy-continue panel instead of the unlock-level panel.
	/// </summary>
	bool adForContinue;

	//progress bar
	public GameObject progressBar;
	public UISprite progressBarValue;

	public UILabel parkingSpeedLabel;
	public UILabel parkingEngineWarning;
	public UILabel parkingAcc;

	/// <summary>
	/// Static, so it outlives scene loads: the first instance to wake is kept with
	/// DontDestroyOnLoad and becomes the singleton, and any later copy is destroyed at once.
	/// </summary>
	static bool menuCreated = false;
	void Awake() 
	{
		
		if(!menuCreated)
		{
			menuCreated = true;
			DontDestroyOnLoad(gameObject);
			_instance = this;
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}

	void Start()
	{
		DisableAll();
		landingInfo.SetActive(false);
		failSplash.SetActive(false);

		// Each grid child's second child must hold "Label - score", "Lock" and a "Stars" group,
		// because the lookups below depend on that layout.
		foreach(Transform child in levelGrid)
		{
			Level level = new Level();
			level.parent = child.gameObject;
			level.score = child.GetChild(1).FindChild("Label - score").GetComponent<UILabel>();
			level.lockSprite = child.GetChild(1).FindChild("Lock").gameObject;

			foreach(Transform star in child.GetChild(1).FindChild("Stars"))
			{
				level.stars.Add(star.GetComponent<UISprite>());
			}

			// Stars are ordered by object name, so the star at index j is the one tested against
			// the star count in PrepareLevelSelection.
			level.stars.Sort(delegate(UISprite x, UISprite y)
			{
				return string.Compare(x.name, y.name);
			}
			);

			levels.Add(level);
		}

		// The sorted position becomes the level index, so the grid children's names must sort in
		// play order.
		levels.Sort(delegate(Level x, Level y)
		{
			return string.Compare(x.parent.name, y.parent.name);
		}
		);

		// Start can run inside a gameplay scene; in that case the HUD is shown directly, otherwise
		// the menu opens on ride selection.
		if(GameManager.instance.inGame)
		{
			panelGame.SetActive(true);
			DisableProgressBar();
			ShowLevel();
			timer = Timer.instance;
		}
		else
			EnterChooseRide();
	}

	/// <summary>
	/// Hides the banner and every panel so that the caller can show exactly one; landingInfo,
	/// failSplash and progressBar are not touched here.
	/// </summary>
	void DisableAll()
	{
		GameManager.instance.hideBanner();
		panelChooseMode.SetActive(false);
		panelChooseRide.SetActive(false);
		panelLevels.SetActive(false);
		panelSettings.SetActive(false);
		panelPause.SetActive(false);
		panelSummary.SetActive(false);
		panelSummaryFailed.SetActive(false);
		panelGame.SetActive(false);
		panelShop.SetActive(false);
		panelUnlockLevel.SetActive(false);
		panelAdNotAvailable.SetActive(false);
		panelContinue.SetActive(false);
		panelBuyContinue.SetActive(false);
		panelSteerSetting.SetActive(false);
	}

	void AnimateShow(GameObject panel)
	{
		// Needs a child named "Content". It starts one screen width to the right, converted to UI
		// units by pixelSizeAdjustment, and slides back to its origin.
		Transform content = panel.transform.FindChild("Content");
		content.localPosition = new Vector3(Screen.width * uiRoot.pixelSizeAdjustment, 0, 0);
		StartCoroutine(AnimateShow(content));
	}

	/// <summary>
	/// Uses RealTime.deltaTime so the slide still runs while Time.timeScale is 0, as on the pause,
	/// continue and failed screens. The loop runs for about one second and then snaps the position
	/// to exactly zero.
	/// </summary>
	IEnumerator AnimateShow(Transform panel)
	{
		float time = 0;
		Vector3 refVel = Vector3.zero;
		while(time <= 1)
		{
			panel.localPosition = Vector3.SmoothDamp(panel.localPosition, Vector3.zero, ref refVel, 0.15f, Mathf.Infinity, RealTime.deltaTime);
			time+= RealTime.deltaTime;
			yield return 0;
		}
		panel.localPosition = Vector3.zero;
	}

	/// <summary>
	/// The first visit goes through the steering setup; after that it shows the game-mode panel.
	/// </summary>
	public void EnterChooseMode()
	{
		if(PlayerPrefs.GetInt("setSteering") == 1)//steering already set
		{
			DisableAll();
			currentMenu = panelChooseMode;
			panelChooseMode.SetActive(true);
			AnimateShow(panelChooseMode);
		}
		else
		{
			EnterSteerSettings();
			return;
		}
	}

	public void EnterChooseRide()
	{
		DisableAll();

		currentMenu = panelChooseRide;
		GameManager.instance.showAds(GameManager.AdsPos.MainMenu);
		panelChooseRide.SetActive(true);

		AnimateShow(panelChooseRide);
	}

	public void EnterShop()
	{
		DisableAll();
		
		panelShop.SetActive(true);
		
		AnimateShow(panelShop);
	}

	/// <summary>
	/// Only the shop is hidden before currentMenu is shown again; other panels keep their state.
	/// </summary>
	public void LeaveShop()
	{
		panelShop.SetActive(false);
		currentMenu.SetActive(true);
		AnimateShow(currentMenu);
	}

	public void EnterSettings()
	{
		DisableAll();
		
		panelSettings.SetActive(true);
		
		AnimateShow(panelSettings);
	}

	public void LeaveSettings()
	{
		DisableAll();
		currentMenu.SetActive(true);
		AnimateShow(currentMenu);
	}

	public void EnterSteerSettings()
	{
		DisableAll();

		panelSteerSetting.SetActive(true);
		// Setting the flag here means later calls to EnterChooseMode go straight to mode
		// selection.
		PlayerPrefs.SetInt("setSteering", 1);
		AnimateShow(panelSteerSetting);
	}

	public void EnterLevels()
	{
		// Does nothing during a multiplayer match.
		if(GameManager.instance.inGame && multiplayerGame)
			return;
		DisableAll();
		GameManager.instance.showBanner();
		PrepareLevelSelection();
		panelLevels.SetActive(true);
		currentMenu = panelLevels;
		AnimateShow(panelLevels);
	}

	/// <summary>
	/// Returns to where the player came from: pause while a game runs, the win or fail summary once
	/// it has ended, or the ride, mode or steering screens outside a game.
	/// </summary>
	public void BackFromLevels()
	{
		DisableAll();

		if(GameManager.instance.inGame)
		{
			if(!GameManager.instance.gameEnded)
			{
				currentMenu = panelPause;
				panelPause.SetActive(true);
				AnimateShow(panelPause);
			}
			else
			{
				if(GameManager.instance.win)
				{
					currentMenu = panelSummary;
					panelSummary.SetActive(true);
					AnimateShow(panelSummary);
				}
				else
				{
					currentMenu = panelSummaryFailed;
					panelSummaryFailed.SetActive(true);
					AnimateShow(panelSummaryFailed);
				}
			}
		}
		else
		{
			if(multiplayerGame)
			{
				EnterChooseRide();
				multiplayerGame = false;
			}
			else
			{
				if(PlayerPrefs.GetInt("setSteering") == 1)
				{
					EnterChooseMode();
				}
				else
				{
					EnterSteerSettings();
				}
			}
		}
	}


	public void SelectLevel()
	{
		GameObject selected = UICamera.selectedObject;
		// The tapped object is matched against each entry's parent object, and that entry's list
		// position is the level index.
		int level = levels.IndexOf(levels.FirstOrDefault((i)=>i.parent == selected ));


		if(GameManager.instance.levelsUnlocked[GameManager.instance.selectedCar][level] == 1)
		{
			GameManager.instance.currentLevel = level;

			// Scene index is level plus one, so level 0 loads scene 1; index 0 is the menu, as
			// LoadMainMenu shows.
			Loader.levelToLoad = level + 1;
			Instantiate(loadingScreenSprite, new Vector3(0.5f,0.5f,0),Quaternion.identity);
			if(multiplayerGame)
			{
			}
			else
			{
				DisableAll();
				panelLevels.SetActive(false);
				Application.LoadLevel("loading");
			}
		}
		else
		{
			ShowUnlockLevel(level);
		}

	}

	public void NextLevel()
	{
		int level;

		// On the last level the same level is reloaded: with 10 levels, currentLevel 9 stays 9.
		if(GameManager.instance.currentLevel < GameManager.instance.levels -1)
		{
			level = GameManager.instance.currentLevel + 1;
		}
		else
		{
			level = GameManager.instance.currentLevel;
		}

		// A locked next level leaves the screen unchanged.
		if(GameManager.instance.levelsUnlocked[GameManager.instance.selectedCar][level] == 1)
		{
			GameManager.instance.currentLevel = level;
			
			Loader.levelToLoad = level + 1;
			Instantiate(loadingScreenSprite, new Vector3(0.5f,0.5f,0),Quaternion.identity);
			
			DisableAll();
			Application.LoadLevel("loading");
		}
	}


	void ShowUnlockLevel(int level)
	{
		Debug.Log("buy level");
		// Buys the unlock-level product from the iOS table; on success the level screen is
		// reopened and the product is passed to ShopController, and on failure nothing changes.
		IAP.purchaseNonconsumableProduct(PluginsConfiguration.shopProductsIOS[PluginsConfiguration.ShopItems.unlockLevel],
		                                 delegate(bool succes){ 
			if(succes)
			{
				DisableAll();
				EnterLevels();
				ShopController.instance.ConsumeProduct(PluginsConfiguration.ShopItems.unlockLevel);

			}
		}
		);

	}

	public void CloseUnlockLevel()
	{
		panelUnlockLevel.SetActive(false);
		EnterLevels();
	}

	void PrepareLevelSelection()
	{
		// Needs levelsUnlocked, levelScores and levelStars to hold at least levels.Count entries
		// for the selected car.
		for(int i=0;i<levels.Count;i++)
		{
			if(GameManager.instance.levelsUnlocked[GameManager.instance.selectedCar][i] == 1)
			{
				levels[i].lockSprite.SetActive(false);
				levels[i].score.text = GameManager.instance.levelScores[GameManager.instance.selectedCar][i].ToString();
				for(int j=0; j<levels[i].stars.Count; j++)
				{
					// Star j lights when the stored star count exceeds j: with 2 stars, indices 0
					// and 1 light and the rest hide.
					if(GameManager.instance.levelStars[GameManager.instance.selectedCar][i] > j)
						levels[i].stars[j].enabled = true;
					else
						levels[i].stars[j].enabled = false;
				}
			}
			else
			{
				// Locked entries only show the lock; their score and stars keep whatever they last
				// displayed.
				levels[i].lockSprite.SetActive(true);
			}
		}
	}

	public void Pause()
	{
		GameManager.instance.Pause();
		// The pause panel becomes currentMenu so that settings and the level list can return to
		// it.
		currentMenu = panelPause;
		panelGame.SetActive(false);
		panelPause.SetActive(true);
		AnimateShow(panelPause);
	}

	public void Resume()
	{
		GameManager.instance.Resume();
		panelPause.SetActive(false);

		panelGame.SetActive(true);
	}

	public void EndMultiplayerGame()
	{
		multiplayerGame = false;
		DisableAll();
		Loader.levelToLoad = 0;
		Application.LoadLevel("loading");
	}

	public void LoadMainMenu()
	{
		if(multiplayerGame)
		{
			
		}
		else
		{
			DisableAll();
			
			Loader.levelToLoad = 0;
			Application.LoadLevel("loading");
		}
	}

	public void Retry()
	{
		if(GameManager.instance.inGame && multiplayerGame)
			return;
		DisableAll();
		// Reloads the current level through the loading scene, at scene index currentLevel+1.
		Loader.levelToLoad = GameManager.instance.currentLevel+1;
		Application.LoadLevel("loading");
	}

	public void GameOver(bool win)
	{
		DisableAll();
		GameManager.instance.showBanner();
		if(multiplayerGame)
		{
		}
		else if(win)
		{
			panelSummary.SetActive(true);
			currentMenu = panelSummary;

			summaryScore.text = GameManager.instance.levelScores[GameManager.instance.selectedCar][GameManager.instance.currentLevel].ToString();
			// Seconds are written as minutes and seconds, for example 125 s gives "02:05".
			summaryBestTime.text = ((int)GameManager.instance.levelTimes[GameManager.instance.selectedCar][GameManager.instance.currentLevel]/60).ToString("00") + ":" + ((int)GameManager.instance.levelTimes[GameManager.instance.selectedCar][GameManager.instance.currentLevel]%60).ToString("00");
			summaryTime.text = ((int)Timer.instance.guiTime/60).ToString("00") + ":" + ((int)Timer.instance.guiTime%60).ToString("00");
			summaryTargetTime.text = ((int)GameManager.instance.targetTimes[GameManager.instance.currentLevel]/60).ToString("00") + ":" + ((int)GameManager.instance.targetTimes[GameManager.instance.currentLevel]%60).ToString("00");
			summaryLevelNumber.text = "MISSION " + (GameManager.instance.currentLevel + 1);
			
			// Star i is shown when the score is greater than i, and hidden otherwise.
			for(int i=0; i < summaryStars.Length; i++)
			{
				summaryStars[i].enabled = i < Timer.instance.score;
			}
			AnimateShow(panelSummary);
		}
		else
		{
			// Time runs again so the fail animation plays and the Invoke, which counts scaled
			// time, fires; DelayedFailed stops time again after 2 seconds.
			Time.timeScale = 1;
			failSplash.SetActive(true);
			failSplash.GetComponent<Animator>().Play("fail");
			Invoke("DelayedFailed", 2f);
		}
	}

	void DelayedFailed()
	{
		failSplash.SetActive(false);
		Time.timeScale = 0;

		currentMenu = panelSummaryFailed;
		summaryFailedBestTime.text = ((int)GameManager.instance.levelTimes[GameManager.instance.selectedCar][GameManager.instance.currentLevel]/60).ToString("00") + ":" + ((int)GameManager.instance.levelTimes[GameManager.instance.selectedCar][GameManager.instance.currentLevel]%60).ToString("00");
		summaryFailedTargetTime.text = ((int)GameManager.instance.targetTimes[GameManager.instance.currentLevel]/60).ToString("00") + ":" + ((int)GameManager.instance.targetTimes[GameManager.instance.currentLevel]%60).ToString("00");
		summaryFailedLevelNumber.text = "MISSION " + (GameManager.instance.currentLevel + 1);
		
		panelSummaryFailed.SetActive(true);
		AnimateShow(panelSummaryFailed);

	}

	void ShowLevel()
	{
		bigLevel.transform.parent.gameObject.SetActive(true);
		smallLevel.text = "LEVEL " + (GameManager.instance.currentLevel + 1).ToString("00");
		bigLevel.text = "LEVEL " + (GameManager.instance.currentLevel + 1).ToString("00");
		// Only the big banner hides after 2.4 seconds; the small label stays.
		Invoke("DelayedLevelHide", 2.4f);
	}

	void DelayedLevelHide()
	{
		bigLevel.transform.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Unity calls this after each scene load. Any scene other than "menu" and "loading" is treated
	/// as gameplay and gets the HUD, a reset timer and the level banner; the loading scene gets
	/// nothing.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
	// called when level is finish loading
	// generate game panel
		if(Application.loadedLevelName != "menu" && Application.loadedLevelName != "loading")
		{
			panelGame.SetActive(true);
			ShowLevel();
			timer = Timer.instance;
			timer.Reset();
			DisableProgressBar();
			failSplash.SetActive(false);
		}
		else if (Application.loadedLevelName == "menu")
		{
			EnterChooseRide();
		}
	}

	public void RestorePruchases()
	{
		ShopController.instance.RestorePurchases();
	}

	public void VideoNotAvailable(bool continueAd = false)
	{
		adForContinue = continueAd;
		// Both panels this ad could have served are hidden; CloseVideoNotAvailable reopens the
		// right one from adForContinue.
		panelAdNotAvailable.SetActive(true);
		AnimateShow(panelAdNotAvailable);

		panelBuyContinue.SetActive(false);
		panelUnlockLevel.SetActive(false);
	}

	public void CloseVideoNotAvailable()
	{
		panelAdNotAvailable.SetActive(false);
		if(adForContinue)
		{
			panelBuyContinue.SetActive(true);
			AnimateShow(panelBuyContinue);
		}
		else
		{
			panelUnlockLevel.SetActive(true);
			AnimateShow(panelUnlockLevel);
		}
		// Cleared so the next close defaults to the unlock-level panel.
		adForContinue = false;
	}

	public void ShowMoreGames()
	{
		GameManager.instance.showAds(GameManager.AdsPos.FreeGames);
	}

	public void SharingReplay()
	{

	}

	public void ShowReplay()
	{
		
	}

	public void ShowContinue()
	{
		// Freezes the game and the boat sound while the player decides whether to continue after a
		// crash.
		Time.timeScale = 0;
		BoatManager.instance.currentBoat.SoundOff();
		// Shows "unlimited" when the mode grants -1 protections or protection was bought, and the
		// remaining count otherwise.
		protectionsFromGameModeLabel.text = (GameManager.instance.crashProtectionsFromMode == -1 || GameManager.instance.crashProtectionBought)?"unlimited" : GameManager.instance.crashProtectionsFromMode.ToString();
		panelGame.SetActive(false);
		panelContinue.SetActive(true);
		AnimateShow(panelContinue);
	}
	

	public void CancelContinue()
	{
		GameManager.instance.GameOver(false);
	}

	public void MoreGamesParking()
	{
		GameManager.instance.showAds(GameManager.AdsPos.FreeGames);
	}

	public void UseContinue()
	{
		// Order of checks: baby mode continues for free, then one mode protection is spent and
		// saved per mode (3 becomes 2), then a bought protection, and only after that is a
		// purchase offered.
		if(GameManager.instance.selectedMode == GameManager.GameModes.baby)
		{
			ResumeFromContinue();
		}
		else if(GameManager.instance.crashProtectionsFromMode > 0)
		{
			GameManager.instance.crashProtectionsFromMode --;
			PlayerPrefs.SetInt("ProtectionFromMode"+GameManager.instance.selectedMode, GameManager.instance.crashProtectionsFromMode);
			ResumeFromContinue();
		}
		else if(GameManager.instance.crashProtectionBought)
		{
			ResumeFromContinue();
		}
		else
		{
			ShowBuyProtections();
		}

	}

	void ShowBuyProtections()
	{	
		// The callback runs whether the purchase succeeds or fails; a bought protection is granted
		// before the continue panel shows again, so its label counts it.
		IAP.purchaseNonconsumableProduct(PluginsConfiguration.shopProductsIOS[PluginsConfiguration.ShopItems.protection],
		                                 delegate(bool succes){ 
			DisableAll();
			if(succes)
			{
				ShopController.instance.ConsumeProduct(PluginsConfiguration.ShopItems.protection);				
			}
			ShowContinue();
		}

		);
	}

	public void CloseBuyProtections()
	{
		panelBuyContinue.SetActive(false);
		panelContinue.SetActive(true);
		AnimateShow(panelContinue);
	}

	public void ShowAdForContinue()
	{
	}

	public void ResumeFromContinue()
	{
		// The boat is stopped and gas cleared before time restarts, so it does not carry on with
		// the old throttle.
		BoatManager.instance.currentBoat.Stop();
		BoatManager.instance.currentBoat.SoundOn();
		TouchSteering.instance.gasValue = 0;
		Time.timeScale = 1;
		panelContinue.SetActive(false);
		panelBuyContinue.SetActive(false);
		panelGame.SetActive(true);
	}

	public void SensitivityUp()
	{
	}

	public void SensitivityDown()
	{
	}

	void UpdateSensitivityGrid()
	{
	}

	//progress bar methods
	public void UpdateProgressBar(float level, float currentSpeed, bool engineOn)
	{
		// level is a 0 to 1 fraction; the percent is truncated, so 0.456 shows "45%". The engine
		// warning stays visible while engineOn is true.
		progressBar.SetActive(true);
		progressBarValue.fillAmount = level;
		parkingAcc.text = ((int)(level * 100)) + "%";
		parkingSpeedLabel.text = "Speed: " + currentSpeed.ToString("0.00") + " kn/h ( max 2kn/h )";
		if(engineOn)
			parkingEngineWarning.enabled = true;
		else
			parkingEngineWarning.enabled = false;
	}


	public void DisableProgressBar()
	{
		 progressBar.SetActive(false);
	}

	public void UpdateRank(int rank)
	{
		// Writes the same rank into every label in worldRanks.
		foreach(UILabel lbl in worldRanks)
		{
			lbl.text = rank.ToString();
		}
	}

	
	public void OpenLeaderboards()
	{
	}

	public void SelectMultiplayerGame()
	{
	}

	public void SwitchToLandingMode()
	{
		// The HUD is swapped for landing info only when the airplane manager reports that landing
		// is possible.
		if(AirPlaneManager.instance.canLand)
		{
			panelGame.SetActive(false);
			landingInfo.SetActive(true);
			AirPlaneManager.instance.PrepareLandingStrip();
		}
	}

	/// <summary>
	/// One level-grid entry: its root object (used for tap matching and sorting), lock icon, score
	/// label and stars sorted by name.
	/// </summary>
	internal class Level
	{
		public GameObject parent;
		public GameObject lockSprite;
		public UILabel score;
		public List<UISprite> stars = new List<UISprite>();
	}
}

/////////////////////////////////////////////
[AddComponentMenu("GUI/GUIPositionController")]
[ExecuteInEditMode]
public class GUIPositionController : MonoBehaviour 
{

	/// <summary>
	/// Offset along the camera's right, up and forward axes, added to the point one unit in front
	/// of the camera.
	/// </summary>
	public Vector3 PositionOffset = Vector3.zero;

	// Use this for initialization
	void Start () 
	{
		Vector3 pos = Camera.main.transform.position;
		pos +=Camera.main.transform.forward;
		transform.position = pos;
		// The child HUD elements update before the controller is placed and parented.
		HudElementController[] elements = gameObject.GetComponentsInChildren<HudElementController>();
		
		
		foreach(HudElementController element in elements)
		{
			element.UpdateElement();
		}
		
		SetControllerPosition();
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void SetControllerPosition()
	{
		UpdateController();
		// Parenting after placement keeps the HUD at the same spot relative to the camera as the
		// camera moves.
		transform.parent = Camera.main.transform;
	}
	
	public void UpdateController()
	{
		// Does nothing while there is no main camera.
		if(Camera.main!= null)
		{
			Vector3 pos = Camera.main.transform.position;
			pos +=Camera.main.transform.forward;
			pos += PositionOffset.x*Camera.main.transform.right + PositionOffset.y*Camera.main.transform.up + PositionOffset.z*Camera.main.transform.forward;
			transform.position = pos;
			// The target is one step toward the camera, so the object's forward axis points back
			// at the camera, with the camera's up as its up.
			transform.LookAt(transform.position - Camera.main.transform.forward, Camera.main.transform.up);
		}
		
	}
}
