// The start: does the engine host's part. Builds the start scene in code, as the engine would
// load it, then reads typed commands, runs a frame after each and prints what the screen shows.
using System;
using System.Globalization;
using UnityEngine;

public static class Example
{
	/// <summary>
	/// Runs one frame before any input, as the engine would at scene start, so every active
	/// component has had Awake and Start; then runs one Do per line until input ends or
	/// Application.Quit sets quitRequested.
	/// </summary>
	public static void Main ()
	{
		Build ();
		Engine.Frame ();
		Console.WriteLine (Status ());
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine ()) != null)
		{
			Console.WriteLine (Do (line));
		}
	}

	// "<Message> [ButtonName]", "Escape", "wait <seconds>", "score <n>", "pause" or "resume".
	public static string Do (string line)
	{
		// words[0] picks the command; wait and score read their argument from words[1], and for a
		// click message words[1] names the button object.
		string[] words = line.Trim ().Split (' ');
		// Only Escape sets a key, and Input holds it just for the one frame at the end of Do, so
		// GetKeyDown sees it for exactly that frame.
		KeyCode key = KeyCode.None;
		switch (words [0])
		{
		case "Escape":
			key = KeyCode.Escape;
			break;
		case "wait":
			// Sixty frames per second, rounded and parsed with the invariant culture: "wait 1.4"
			// runs 84 frames here plus the closing one, 85 in all; "wait 0" runs only the closing
			// one.
			for (int i = (int)Math.Round (float.Parse (words [1], CultureInfo.InvariantCulture) * 60); i > 0; i--)
			{
				Engine.Frame ();
			}
			break;
		case "score":
			BikeController.score = int.Parse (words [1]);
			break;
		case "pause":
		case "resume":
			// pause sends OnApplicationPause(true) and resume sends false.
			ToAll ("OnApplicationPause", words [0] == "pause");
			break;
		default:
			// "OnLevelSelect Level1" makes the Level1 button current; with no second word, or a
			// name no object has, current is null. The message then goes to every object.
			UIButton.current = words.Length > 1 ? Engine.objects.Find (g => g.name == words [1])?.GetComponent<UIButton> () : null;
			ToAll (words [0], null);
			break;
		}
		// Every command, a wait included, ends with one frame, so the returned status shows what
		// it set off.
		Engine.Frame (key);
		return Status ();
	}

	static void ToAll (string message, object value)
	{
		// Iterates a copy so receivers can create objects, which adds them to Engine.objects,
		// without breaking the loop.
		foreach (GameObject g in Engine.objects.ToArray ())
		{
			g.SendMessage (message, value);
		}
	}

	/// <summary>
	/// One line: scene name, then shown panels, shown labels with their text, and playing sounds,
	/// each in creation order; a sound counts whether or not its object is shown.
	/// </summary>
	static string Status ()
	{
		string panels = "", labels = "", sounds = "";
		foreach (GameObject g in Engine.objects)
		{
			if (g.GetComponent<UIPanel> () != null && Shown (g.transform))
				panels += " " + g.name;
			if (g.GetComponent<UILabel> () != null && Shown (g.transform))
				labels += " " + g.name + "=\"" + g.GetComponent<UILabel> ().text + "\"";
			if (g.GetComponent<AudioSource> () != null && g.GetComponent<AudioSource> ().isPlaying)
				sounds += " " + g.name;
		}
		return Application.loadedLevelName + " | panels:" + panels + " | labels:" + labels + " | sounds:" + sounds;
	}

	// Active up to the root, and no panel on the way faded out.
	static bool Shown (Transform t)
	{
		// Checking activeSelf at every level up the chain matches activeInHierarchy; an alpha of
		// 0, like LevelCompletePanel's at the start, hides the panel and everything under it.
		for (; t != null; t = t.parent)
		{
			UIPanel panel = t.GetComponent<UIPanel> ();
			if (!t.gameObject.activeSelf || panel != null && panel.alpha <= 0)
				return false;
		}
		return true;
	}

	static GameObject Obj (string name, Component parent = null, bool active = true)
	{
		GameObject g = new GameObject (name);
		if (parent != null)
			g.transform.parent = parent.transform;
		g.SetActive (active);
		return g;
	}

	static T Add<T> (string name, Component parent = null, bool active = true) where T : Component, new()
	{
		return Obj (name, parent, active).AddComponent<T> ();
	}

	/// <summary>
	/// Adds an unplayed TweenPosition along x only, keeping the current y and setting z to 0, and
	/// returns the transform for chaining.
	/// </summary>
	static Transform Tweened (Transform t, float fromX, float toX)
	{
		TweenPosition tween = t.gameObject.AddComponent<TweenPosition> ();
		tween.from = new Vector3 (fromX, t.localPosition.y, 0);
		tween.to = new Vector3 (toX, t.localPosition.y, 0);
		return t;
	}

	// The start scene as a player first sees it: main, home and level complete (alpha 0) shown.
	public static UIManager Build ()
	{
		// Index 0 is StartScene and index n is "Level" plus n, so Application.loadedLevel in
		// Level7 is 7.
		Application.scenes = new string[31];
		Application.scenes [0] = "StartScene";
		for (int i = 1; i <= 30; i++)
			Application.scenes [i] = "Level" + i;

		UIManager ui = Add<UIManager> ("UIManager");
		ui.mainPanel = Add<UIPanel> ("MainPanel");
		ui.homePanel = Add<UIPanel> ("HomePanel");
		Tweened (ui.homePanel.transform, 0, -1000);
		ui.levelPanel = Add<UIPanel> ("LevelPanel", null, false);
		// LevelPanel starts off to the right at x 1000, where its tween begins, and slides to 0;
		// HomePanel's tween moves it from 0 to -1000.
		Tweened (ui.levelPanel.transform, 1000, 0).localPosition = new Vector3 (1000, 0, 0);
		ui.loadingpanel = Add<UIPanel> ("LoadingPanel", null, false);
		ui.inGamePlayPanel = Add<UIPanel> ("InGamePlayPanel", null, false);
		ui.pausePanel = Add<UIPanel> ("PausePanel", null, false);
		ui.levelCompletePanel = Add<UIPanel> ("LevelCompletePanel");
		// Stays active but invisible: Status and Shown skip it and its children until its alpha
		// rises.
		ui.levelCompletePanel.alpha = 0;
		ui.gameOverPanel = Add<UIPanel> ("GameOverPanel", null, false);
		ui.fadepanel = Add<UIPanel> ("FadePanel", null, false);
		ui.fadepanel.alpha = 0;
		ui.bikeSelectionPanel = Add<UIPanel> ("BikeSelectionPanel", null, false);
		ui.instructionPanel = Add<UIPanel> ("InstructionPanel", null, false);
		Obj ("Page1", ui.instructionPanel);
		Obj ("Page2", ui.instructionPanel, false);

		ui.home = Obj ("Home", ui.homePanel);
		ui.setting = Obj ("Setting", ui.homePanel, false);
		Add<UIButton> ("ON", ui.setting.transform);
		Add<UIButton> ("OFF", ui.setting.transform);
		ui.play = Tweened (Obj ("Play", ui.home.transform).transform, -500, 0);
		ui.settings = Tweened (Obj ("Settings", ui.home.transform).transform, -500, 0);
		ui.upgrades = Tweened (Obj ("Upgrades", ui.home.transform).transform, -500, 0);

		ui.levelScrollView = Add<UIScrollView> ("LevelScrollView");
		ui.levelScrollView.gameObject.AddComponent<SpringPanel> ();
		ui.leftArrow = Obj ("LeftArrow", ui.levelPanel).transform;
		ui.rightArrow = Obj ("RightArrow", ui.levelPanel).transform;
		ui.Levels = new GameObject[30];
		ui.minScore = new int[30];
		ui.coinsPerLevel = new int[30];
		for (int i = 0; i < 30; i++)
		{
			ui.Levels [i] = Add<UIButton> ("Level" + (i + 1), ui.levelScrollView).gameObject;
			// Number comes first, so Lock is child 1, the child DataManager.OnStart turns on for
			// levels beyond the reached one.
			Obj ("Number", ui.Levels [i].transform);
			Obj ("Lock", ui.Levels [i].transform);
			// Level i+1 needs 1000 + 100i and offers 10 + i coins: Level1 1000 and 10, Level2 1100
			// and 11, Level30 3900 and 39.
			ui.minScore [i] = 1000 + 100 * i;
			ui.coinsPerLevel [i] = 10 + i;
		}

		ui.loadingSlider = Add<UISlider> ("LoadingSlider", ui.loadingpanel);
		ui.levelDisplay = Add<UILabel> ("LevelDisplay", ui.inGamePlayPanel);
		ui.collectedCoins = Add<UILabel> ("CollectedCoins", ui.inGamePlayPanel);
		ui.scoreDisplay = Add<UILabel> ("ScoreDisplay", ui.inGamePlayPanel);
		ui.NextlevelButton = Obj ("Next", ui.levelCompletePanel);

		ui.Bikes = new System.Collections.Generic.List<Transform> ();
		for (int i = 0; i < 3; i++)
		{
			ui.Bikes.Add (Obj ("Bike" + (i + 1), ui.bikeSelectionPanel).transform);
			ui.Bikes [i].localPosition = new Vector3 (-1000 * i, 0, 0);
		}
		ui.bikeLeftArrow = Obj ("BikeLeftArrow", ui.bikeSelectionPanel).transform;
		ui.bikeRightArrow = Obj ("BikeRightArrow", ui.bikeSelectionPanel).transform;

		Obj ("RateButton").tag = "RateButt";
		GameObject sound = Obj ("Music");
		sound.tag = "Sound";
		sound.AddComponent<TestPro> ();
		sound.AddComponent<AudioSource> ().Play ();

		AdSense adSense = Add<AdSense> ("AdSense");
		adSense.heyMedi = Add<heyzap_meditation> ("Ads").gameObject;
		adSense.gameOver = ui.gameOverPanel.gameObject;
		Add<rePosYJS> ("RePos");

		BikeController bike = Add<BikeController> ("Bike");
		bike.characterRagdoll = Obj ("Ragdoll", bike, false);
		Add<GameManager> ("GameManager");
		SoundManger soundManger = Add<SoundManger> ("SoundManger");
		soundManger.engineSound = Add<AudioSource> ("EngineSound", soundManger);
		soundManger.starSound = Add<AudioSource> ("StarSound", soundManger);

		LevelComplete levelComplete = Add<LevelComplete> ("LevelComplete", ui.levelCompletePanel);
		levelComplete.score = Add<UILabel> ("Score", ui.levelCompletePanel);
		levelComplete.stars = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			levelComplete.stars [i] = Obj ("Star" + (i + 1), ui.levelCompletePanel);
			// Each Shine starts inactive at scale zero; its from stays zero and to is full size,
			// so playing it grows the shine over the default one-second duration.
			TweenScale shine = Add<TweenScale> ("Shine", levelComplete.stars [i].transform, false);
			shine.to = new Vector3 (1, 1, 1);
			shine.transform.localScale = Vector3.zero;
		}
		return ui;
	}
}
