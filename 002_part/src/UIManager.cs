/*
 * Drives the menu and in-game UI of a bike game as a scene-wide singleton. Awake stores the
 * instance and works out the next playable level from the saved completed level, and Start caches
 * the menu tweens and sets a default sound choice. Button handlers switch panels and animate the
 * menus. They also start coroutines that load a level asynchronously, fade the screen for replays,
 * or bring back the rate button after a delay. Update maps the Escape key onto the same handlers,
 * keeps the score label current, and shows or hides the level and bike scroll arrows. When a level
 * is finished, ScoreCounting counts the score up, lights stars against minScore and reports the
 * star count to DataManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{
	/// <summary>
	/// Awake sets this to the most recently awoken UIManager; a later instance overwrites it.
	/// </summary>
	public static UIManager instance = null;
	public GameObject rateButtObj;
	public GameObject soundEnDi;
	/// <summary>
	/// Cleared in Awake, OnRepos and OnGameComplete. Set once a level finishes loading or fading
	/// in, or after the 0.7-second respawn wait.
	/// </summary>
	public static bool isGameStart;
	void OnApplicationPause(bool pauseStatus)
	{
		// This is the only way to detect native popup in Unity 
		if (!pauseStatus)
		{
			Upsight.requestAppOpen();
		}
	}
	void Awake()
	{
		Application.targetFrameRate = 60;
		instance = this;
		// LevelCompleted holds the highest completed level, so the reached level is one past it. A
		// saved 4 gives 5, and no saved key gives 1.
		if (PlayerPrefs.HasKey("LevelCompleted")) {
			reachedLevelNumber = PlayerPrefs.GetInt ("LevelCompleted")+1;
		} else {
			reachedLevelNumber = 1;
		}
		DataManager.OnStart (reachedLevelNumber);

		isGameStart=false;
	}

	void Start ()
	{
		// Restores normal speed, because a scene loaded through OnReset while paused would
		// otherwise keep OnPause's near-zero time scale.
		Time.timeScale = 1f;
		// Both objects are looked up by tag, so the scene needs one object tagged RateButt and one
		// tagged Sound; without them FindGameObjectWithTag returns null.
		rateButtObj = GameObject.FindGameObjectWithTag ("RateButt");
		soundEnDi=GameObject.FindGameObjectWithTag ("Sound");
		// OnPlay and OnBack play these five cached tweens forward and in reverse to slide the
		// menus.
		homePanelPosition = homePanel.GetComponent<TweenPosition> ();
		levelPanelPosition = levelPanel.GetComponent<TweenPosition> ();
		playPosition = play.GetComponent<TweenPosition> ();
		settingsPosition = settings.GetComponent<TweenPosition> (); 
		upgradesPosition = upgrades.GetComponent<TweenPosition> ();
		leftArrow.gameObject.SetActive (false);
		// Sound is set to ON only when no choice has been saved yet; OnSoundOnOff overwrites it
		// later.
		if(!PlayerPrefs.HasKey("SOUND"))
		{
			PlayerPrefs.SetString("SOUND","ON");
		}

		// Acts as the bike carousel lock: true means no slide is running, so a bike arrow press is
		// accepted.
		isLeftOrRight = true;

	} 

	void Update(){
		// Every check below runs on the same Escape press, so several handlers can fire in one
		// frame when their panels are open together.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (inGamePlayPanel.gameObject.activeSelf)
			{
				OnPause ();
				// canResume is set at least one frame later, so the same Escape press that opens
				// the pause panel does not also reach the resume check below.
				StartCoroutine ("AllowResume");
			}
			// An alpha of 1 means the level menu is shown. OnLevelSelect sets it to 0 while
			// loading, so Escape does not back out during a load.
			if (levelPanel.alpha == 1)
			{
				OnBack ();
			}
			if (pausePanel.gameObject.activeSelf && canResume)
			{
				OnContinue ();
				canResume = false;
			}
			if (setting.gameObject.activeSelf)
			{
				OnSettingBack ();
			}
			// On build index 0, Escape quits the app, after any of the panel handlers above have
			// run.
			if (Application.loadedLevel < 1)
			{
				Application.Quit ();
			}
		}

		scoreDisplay.text = BikeController.score.ToString ();
		// The level arrows follow the SpringPanel target x. A value above -1 is the first page, so
		// the left arrow is hidden. Below -1900 is the last page, so the right arrow is hidden.
		// Anything between shows both. With 1000-unit steps from 0, x goes 0, -1000, -2000.
		if(SpringPanel.instance.target.x>-1)
		{
			leftArrow.gameObject.SetActive (false);
			rightArrow.gameObject.SetActive (true);
		}
		else if(SpringPanel.instance.target.x<-1900)
		{
			leftArrow.gameObject.SetActive (true);
			rightArrow.gameObject.SetActive (false);
		}
		else {
			leftArrow.gameObject.SetActive(true);
			rightArrow.gameObject.SetActive(true);
		}
		// bikeCounter indexes Bikes. The right arrow hides on the last bike and the left arrow on
		// the first, so the bike handlers are not offered past either end.
		if(bikeCounter==Bikes.Count-1)
		{
			bikeRightArrow.gameObject.SetActive (false);
		}
		else
		{
			bikeRightArrow.gameObject.SetActive (true);
		}
		if(bikeCounter==0)
		{
			bikeLeftArrow.gameObject.SetActive (false);
		}
		else
		{
			bikeLeftArrow.gameObject.SetActive (true);
		}
	}

	public void OnupGrade()
	{
		homePanel.gameObject.SetActive (false);
		rateButtObj.SetActive (false);
		bikeSelectionPanel.gameObject.SetActive (true);
	}

	IEnumerator AllowResume()
	{
		yield return new WaitForSeconds (0.000001f);
		canResume = true;
	}
	public void OnLevelSelect()
	{	
		// The press is ignored while the button's second child is active.
		if(!(UIButton.current.transform.GetChild(1).gameObject.activeSelf)){
			currentLevelName = UIButton.current.gameObject.name;
			// Level buttons are named with a five-character prefix followed by the number, so
			// Level12 gives 12; OnNextLevel rebuilds names the same way.
			currentLevel = int.Parse (currentLevelName.Substring (5));

			loadingpanel.gameObject.SetActive (true);
			StartCoroutine ("LoadLevel");

			levelPanel.alpha = 0;
			homePanel.alpha = 0;
		}
	}

	IEnumerator LoadLevel()
	{
		levelDisplay.text = "Level " + currentLevel;
		// The load is started without waiting on it. The slider below is a timed fill: each frame
		// adds deltaTime times a random factor from 0 to 0.5, about 0.25 per second on average.
		Application.LoadLevelAsync (currentLevelName);
		while (loadingSlider.value != 1)
		{
			loadingSlider.value += Time.deltaTime * Random.Range (0,0.5f);
			yield return 0;
		}
		yield return new WaitForSeconds (0.5f);

		// Menu panels are hidden, and their alphas go back to 1 so they display when the menu is
		// shown again.
		levelPanel.gameObject.SetActive (false);
		homePanel.gameObject.SetActive (false);
		loadingpanel.gameObject.SetActive (false);
		mainPanel.gameObject.SetActive (false);
		BikeController.coinsCollected = 0;
		BikeController.score = 0;
		levelPanel.alpha = 1;
		homePanel.alpha = 1;
		inGamePlayPanel.gameObject.SetActive (true);
		isGameStart=true;
		SoundManger.instance.EngineSound ();
		BikeController.score = 0;
		BikeController.coinsCollected = 0;
		// coinsPerLevel is indexed by currentLevel - 1, so it needs an entry for every level. The
		// label starts at 0 out of that level's total.
		collectedCoins.text = "" + 0 + "/" + coinsPerLevel [currentLevel - 1];
		// The instruction panel appears on the first level load only; the isForFirstTime key
		// records that it has been shown.
		if (!PlayerPrefs.HasKey ("isForFirstTime")) {
			instructionPanel.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("isForFirstTime", 1);
		}
		// Content is preloaded only with a network connection and outside the macOS editor.
		// Resetting LevelCompleteCheck here lets OnGameComplete send a level_complete request for
		// this run.
		if (! Application.internetReachability.Equals(NetworkReachability.NotReachable)
		    && Application.platform != RuntimePlatform.OSXEditor) {
			Upsight.preloadContentRequest ("game_launch", null);
			Upsight.preloadContentRequest ("level_complete", null);
			LevelCompleteCheck = false;
		}
	}

	public void OnHelp()
	{
		homePanel.gameObject.SetActive (false);
		rateButtObj.SetActive (false);
		instructionPanel.gameObject.SetActive (true);
		instructionPanel.transform.GetChild (1).gameObject.SetActive (true);
	}

	public void OnHelpback()
	{
		// The rate button comes back after a 0.5-second delay, once the home panel is showing
		// again.
		StartCoroutine ("RateLevelDTrue");
		instructionPanel.transform.GetChild (1).gameObject.SetActive (false);
		homePanel.gameObject.SetActive (true);
		instructionPanel.gameObject.SetActive (false);
	}

	IEnumerator RateLevelDTrue()
	{
		yield return new WaitForSeconds (0.5f);
		rateButtObj.SetActive (true);
	}

	public void OnNextLevel()
	{
		BikeController.score = 0;
		BikeController.coinsCollected = 0;
		ResetStars ();
		loadingSlider.value = 0;
		mainPanel.gameObject.SetActive (true);
		loadingpanel.gameObject.SetActive (true);
		levelCompletePanel.alpha = 0;
		// The next name comes from the current one, so Level7 becomes Level8. LoadLevel then uses
		// the same loading path as a level button.
		currentLevel = int.Parse (currentLevelName.Substring (5));
		currentLevel++;
		currentLevelName = "Level" + currentLevel;
		Debug.Log ("OnNext");
		StartCoroutine ("LoadLevel");

	}

	public void OnBack()
	{
		// Reverses OnPlay: the home and level panels slide back, and the three menu buttons return
		// staggered at 0.8, 1 and 1.2 seconds. The rate button reappears after 1.5 seconds, once
		// they are in place.
		homePanelPosition.PlayReverse ();
		levelPanelPosition.PlayReverse ();
		playPosition.delay = 0.8f;
		settingsPosition.delay = 1f;
		upgradesPosition.delay = 1.2f;
		StartCoroutine ("RateLevelTrue");
		playPosition.Play ();
		settingsPosition.Play ();
		upgradesPosition.Play ();
	}

	IEnumerator RateLevelTrue()
	{
		yield return new WaitForSeconds (1.5f);
		rateButtObj.SetActive (true);
	}

	public void OnRepos()
	{
		isGameStart = false;
		// Respawn keeps the current scene: the ragdoll is hidden and GameManager creates a new
		// bike. isGameStart stays false until WaitToRegenerateBike has counted 0.7 seconds.
		BikeController.instance.characterRagdoll.SetActive (false);
		gameOverPanel.gameObject.SetActive (false);
		inGamePlayPanel.gameObject.SetActive (true);
		GameManager.instance.GenrateNewBike ();
		SoundManger.instance.EngineSound ();
		StartCoroutine (WaitToRegenerateBike ());
	}

	IEnumerator WaitToRegenerateBike()
	{
		// Counts scaled time, so the 0.7 seconds stretch or shrink with Time.timeScale.
		float t = 0f;
		while (t < 0.7f) {
			t += Time.deltaTime;
			yield return 0;
		}
		isGameStart = true;
	}

	public void OnReset()
	{
		// Reloads build index 0, the scene where Update's Escape handling quits.
		Application.LoadLevel (0);
	}

	public void OnSettingBack()
	{
		home.gameObject.SetActive (true);
		setting.gameObject.SetActive (false);
		StartCoroutine ("RateLevelDTrue");
	}

	public void OnSetting()
	{
		home.gameObject.SetActive (false);
		setting.gameObject.SetActive (true);
		rateButtObj.SetActive (false);
	}

	public void OnPlay()
	{
		levelPanel.gameObject.SetActive (true);
		// All three buttons leave with the same 0.8-second delay, unlike OnBack's staggered
		// return.
		playPosition.delay = 0.8f;
		settingsPosition.delay = 0.8f;
		upgradesPosition.delay = 0.8f;
		rateButtObj.SetActive (false);
		playPosition.PlayReverse ();
		settingsPosition.PlayReverse ();
		upgradesPosition.PlayReverse ();
		homePanelPosition.Play ();
		levelPanelPosition.Play ();
	}

	IEnumerator ScreenChange()
	{
		// Cross-fades home out and the level panel in at half a unit of alpha per second, so a
		// full switch takes about two seconds.
		while (homePanel.alpha > 0) {
			homePanel.alpha -= Time.deltaTime * 0.5f;
			levelPanel.alpha += Time.deltaTime * 0.5f;
			yield return 0;
		}
	}

	public void OnLeftArrow()
	{
		rightArrow.gameObject.SetActive (true);
		levelScrollView.GetComponent<SpringPanel> ().enabled = true;
		// Each press moves the scroll target by one 1000-unit page; the thresholds match those
		// checked in Update.
		SpringPanel.instance.target.x += 1000f;
		if (SpringPanel.instance.target.x > -1)
		{
			leftArrow.gameObject.SetActive (false);
		}
	}

	public void OnRightArrow()
	{
		leftArrow.gameObject.SetActive (true);
		levelScrollView.GetComponent<SpringPanel> ().enabled = true;
		SpringPanel.instance.target.x -= 1000f;
		if(SpringPanel.instance.target.x < -1900)
		{
			rightArrow.gameObject.SetActive (false);
		}
	}

	public void OnPause()
	{
		// A tiny time scale keeps scaled waits running, so the 0.000001-second wait in
		// AllowResume lasts about one real second here.
		Time.timeScale = 0.000001f;
		canResume = false;
		pausePanel.gameObject.SetActive (true);
		inGamePlayPanel.gameObject.SetActive (false);
	}

	public void OnContinue()
	{
		// Restores the time scale that OnPause reduced.
		Time.timeScale = 1f;
		pausePanel.gameObject.SetActive (false);
		inGamePlayPanel.gameObject.SetActive (true);
	}

	public void OnReplay()
	{
		BikeController.score = 0;
		BikeController.coinsCollected = 0;
		ResetStars ();
		gameOverPanel.gameObject.SetActive (false);
		pausePanel.gameObject.SetActive (false);
		loadingSlider.value = 0;
		// The time scale is reset before fading, because FadeInOut steps by scaled deltaTime and
		// would barely move at OnPause's scale.
		Time.timeScale = 1f;
		fadepanel.gameObject.SetActive (true);
		StartCoroutine (FadeInOut ());
	}

	IEnumerator FadeInOut()
	{
		// Fades to opaque, reloads the current level by name and waits for the load to finish,
		// then fades back out before showing the in-game panel.
		while (fadepanel.alpha != 1f)
		{
			fadepanel.alpha += Time.deltaTime;
		yield return 0;
		}
		AsyncOperation async = Application.LoadLevelAsync (currentLevelName);
		yield return async;
		while (fadepanel.alpha != 0)
		{
		fadepanel.alpha -= Time.deltaTime;
		yield return 0;
		}
		yield return new WaitForSeconds (0.5f);
		levelPanel.gameObject.SetActive (false);
		homePanel.gameObject.SetActive (false);
		loadingpanel.gameObject.SetActive (false);
		mainPanel.gameObject.SetActive (false);
		levelPanel.alpha = 1;
		homePanel.alpha = 1;
		inGamePlayPanel.gameObject.SetActive (true);
		isGameStart=true;
		SoundManger.instance.EngineSound ();
		if (! Application.internetReachability.Equals(NetworkReachability.NotReachable)
		    && Application.platform != RuntimePlatform.OSXEditor) {
			Upsight.preloadContentRequest ("game_launch", null);
			Upsight.preloadContentRequest ("level_complete", null);
			LevelCompleteCheck = false;
		}
	}

	public void OnMenu()
	{
		// The time scale is restored before leaving, so a pause does not carry over into
		// StartScene.
		Time.timeScale = 1f;
		ResetStars ();
		Application.LoadLevel ("StartScene");
	}



	public void OnGameComplete()
	{
		// count grows on each completion. When online with the check clear, a count of 5 sends
		// nothing and resets to 0, so four of every five such completions send the request.
		count++;
		if(! Application.internetReachability.Equals(NetworkReachability.NotReachable)
		   && Application.platform != RuntimePlatform.OSXEditor)
		{
			if(!LevelCompleteCheck)
			{
				LevelCompleteCheck=true;//for level complete content shows
				if(count==5)
				{
					count=0;
				}
				else
				{Upsight.sendContentRequest ("level_complete", true, true, null);}
					
			}
		}
		isGameStart = false;
		inGamePlayPanel.gameObject.SetActive (false);
		// Level 30 is treated as the last level, so its Next Level button is hidden.
		if (currentLevel == 30)
		{
			NextlevelButton.SetActive (false);
		} 
		levelCompletePanel.alpha = 1;
		StartCoroutine ("ScoreCounting");
	}

	void ResetStars()
	{
		// Stars shrink to zero and the panel hides only while the level complete panel's object is
		// active.
		if (levelCompletePanel.gameObject.activeSelf) 
		{
			for (int i = 0; i < 3; i++) 
			{
				LevelComplete.instance.stars [i].transform.GetChild (0).localScale = Vector3.zero;
			}
			levelCompletePanel.alpha = 0;
		}
	}
	IEnumerator ScoreCounting()
	{
		int stars = 0;
		int counter = 0;
		// Counts up 20 points per frame and clamps at the score. A score of 2610 takes 131 frames,
		// with the last frame adding 10. A score of 0 skips the loop and saves no stars.
		while(counter!=BikeController.score)
		{
			counter += 20;
			if(counter>BikeController.score)
			{
				counter = BikeController.score;
			}
			// Stars need strictly more than minScore, minScore+500 and minScore+1000 for this
			// level. With minScore 2000 and a score of 2600, two stars are lit and 2 is saved.
			// minScore needs an entry for every level, because currentLevel starts at 1.
			// Each star lights, and plays its sound, once.
			if(counter>minScore[currentLevel-1] && stars<1)
			{
				LevelComplete.instance.stars [0].transform.GetChild (0).gameObject.SetActive (true);
				LevelComplete.instance.stars [0].transform.GetChild (0).GetComponent<TweenScale> ().Play ();
				SoundManger.instance.StarSound ();
				stars = 1;
			}
			if(counter>(minScore[currentLevel-1]+500) && stars<2)
			{
				LevelComplete.instance.stars [1].transform.GetChild (0).gameObject.SetActive (true);
				LevelComplete.instance.stars [1].transform.GetChild (0).GetComponent<TweenScale> ().Play ();
				SoundManger.instance.StarSound ();
				stars = 2;
			}
			if(counter>(minScore[currentLevel-1]+1000) && stars<3)
			{
				LevelComplete.instance.stars [2].transform.GetChild (0).gameObject.SetActive (true);
				LevelComplete.instance.stars [2].transform.GetChild (0).GetComponent<TweenScale> ().Play ();
				SoundManger.instance.StarSound ();
				stars = 3;
			}
			LevelComplete.instance.score.text = counter.ToString ();
			yield return 0;
		}

		// DataManager receives the stars earned once counting ends and returns the updated reached
		// level.
		reachedLevelNumber = DataManager.OnLevelComplete (reachedLevelNumber,currentLevelName,stars);
	}

	public void OnGameOver()
	{
		inGamePlayPanel.gameObject.SetActive (false);
		gameOverPanel.gameObject.SetActive (true);
	}
		public void OnSoundOnOff()
		{
		// The pressed button's name picks the setting, and SendMessage calls the matching method
		// on the Sound object.
		if(UIButton.current.name.Equals("ON"))
		{
			PlayerPrefs.SetString("SOUND","ON");
		    soundEnDi.SendMessage("SoundEn");
		}
			else if (UIButton.current.name.Equals ("OFF"))
		{
			PlayerPrefs.SetString("SOUND","OFF");
			soundEnDi.SendMessage("soundDi");
		}
		
		}

	public void OnLeftArrowBike()
	{
		// The lock blocks new presses until a slide ends. Every bike shifts by the same 1000
		// units, so their spacing is kept.
		if(isLeftOrRight)
		{
			bikeCounter--;
			isLeftOrRight=false;
			foreach(Transform t in Bikes)
			{
				StartCoroutine (moveBike(t,t.localPosition-new Vector3(1000,0,0)));
			}
		}
	}

	public void OnRightArrowBike()
	{
		if(isLeftOrRight)
		{
			bikeCounter++;
			isLeftOrRight=false;
			foreach(Transform t in Bikes)
			{
				StartCoroutine (moveBike(t,t.localPosition+new Vector3(1000,0,0)));
			}
		}
	}

	public void OnSelectBike()
	{
		homePanel.gameObject.SetActive (true);
		mainPanel.gameObject.SetActive (true);
		StartCoroutine ("RateLevelDTrue");
		bikeSelectionPanel.gameObject.SetActive (false);
	}

	IEnumerator moveBike(Transform bike,Vector3 newPos)
	{
		// Lerps from the current position with a rising factor, so movement speeds up and lands on
		// newPos after about a second. Each finishing coroutine then releases the carousel lock.
		float i = 0f;
		while(i<1f)
		{
			i+=Time.deltaTime;
			bike.localPosition = Vector3.Lerp (bike.localPosition, newPos, i);
			yield return 0;
		}
		isLeftOrRight = true;
	}

	public UIScrollView levelScrollView;
	public UIPanel homePanel, levelPanel, mainPanel, loadingpanel, inGamePlayPanel, pausePanel, levelCompletePanel, gameOverPanel, fadepanel,bikeSelectionPanel,instructionPanel;
	public GameObject setting;
	public GameObject home;
	public UISprite checkmarkON,checkmarkOFF;
	public GameObject[] Levels;
	/// <summary>
	/// minScore and coinsPerLevel are both indexed by level number minus one.
	/// </summary>
	public int[] minScore;
	public int[] coinsPerLevel;
	/// <summary>
	/// The next playable level: one past the highest saved completion. DataManager updates it after
	/// each completion.
	/// </summary>
	int reachedLevelNumber;
	public static string currentLevelName;
	public static int currentLevel;
	DataStore ds;
	string data;
	bool canResume;
	public static bool isLeftOrRight;
	public List<Transform> Bikes;
	[HideInInspector]
	public int bikeCounter;
	public UILabel flipLabel, levelDisplay, collectedCoins, scoreDisplay;
	public Transform coinImage;
	public  GameObject levelScreen1, levelScreen2, levelScreen3;
	public UISlider loadingSlider;
	[HideInInspector]
	public bool isRepositionedBike;
	[HideInInspector]
	public Vector3 newBikePos;
	public Transform leftArrow, rightArrow, bikeLeftArrow, bikeRightArrow, play, settings, upgrades;
	public UISlider Temp;
	TweenPosition homePanelPosition, levelPanelPosition,playPosition,settingsPosition,upgradesPosition;
	public GameObject NextlevelButton;
	static int launchcaunt=0;
	int count = 0;
	bool LevelCompleteCheck;
}
