// The host's part that Unity plays: registers the scenes built in code, runs frames and plays the
// game's opening path the way a player meets it, printing what each screen shows.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Utility;

static class Program
{
	static void Show(string line)
	{
		Console.WriteLine("== " + line);
	}

	/// <summary>
	/// Steps 1/60 s frames until done returns true or the simulated time reaches seconds, so the
	/// default allows about 1200 frames. It returns quietly at the limit, so the caller cannot
	/// assume done holds.
	/// </summary>
	static void RunUntil(Func<bool> done, float seconds = 20f)
	{
		for (float t = 0; t < seconds && !done(); t += 1f / 60f)
		{
			EngineHost.Frame();
		}
	}

	static void Main()
	{
		EngineHost.Reset();
		Scenes.Register();

		SceneManager.LoadScene("Splash");
		// Two 1/60 s frames' worth of time pass so the loaded Splash scene is in place before
		// GameState is looked for.
		EngineHost.Run(2f / 60f);
		GameState splash = UnityEngine.Object.FindObjectOfType<GameState>();
		// A Unity Object converts to false once it is destroyed, so the label is printed once per
		// simulated second until the splash GameState is gone.
		while (splash)
		{
			Show("1. Splash: " + splash.loadingLabel.text);
			EngineHost.Run(1f);
		}

		RunUntil(() => UnityEngine.Object.FindObjectOfType<MainMenuController>());
		Show("2. Menu: the Menu scene shows the main menu; Play is pressed");
		UnityEngine.Object.FindObjectOfType<MainMenuController>().OnPlay();
		RunUntil(() => UnityEngine.Object.FindObjectOfType<LevelController>());
		EngineHost.Frame();
		Show("3. Loading: level " + GameConstants.selectedLevel + " chosen, TutorialMode opened");

		TutorialScript tutorial = UnityEngine.Object.FindObjectOfType<TutorialScript>();
		Show("4. TutorialMode: \"" + tutorial.tutorialText.text + "\"; the stick is pushed forward");
		EngineHost.Run(3f);
		// The axis keeps this value until it is set again, so the stick stays pushed across the
		// frames that follow.
		InputManager.SetAxis("Vertical", 1);
		RunUntil(() => tutorial.swipeHand.activeSelf);
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		Show("   the player walks into the tutorial trigger at z = " + player.transform.position.z.ToString("0.0") + ": \"" + tutorial.tutorialText.text + "\"");
		UnityEngine.Object.FindObjectOfType<TouchController>().PlayerTouchStart();
		// A single moved touch with delta (1, 0), a sideways swipe, stays set until the
		// SetTouches() call with no arguments below clears it.
		EngineHost.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(1, 0) });
		RunUntil(() => tutorial.joystick.gameObject.activeSelf);
		EngineHost.SetTouches();
		Show("   swiped: the stick is back; pushed forward to the checkpoint");
		InputManager.SetAxis("Vertical", 1);
		LevelCompleteController complete = null;
		// The assignment inside the lambda keeps the found controller for the texts read below.
		RunUntil(() => (complete = UnityEngine.Object.FindObjectOfType<LevelCompleteController>()) != null);
		EngineHost.Frame();
		Show("   level complete: kills " + complete.TotalKills.text + ", health bonus " + complete.helathBonus.text + ", time bonus " + complete.timeBonus.text + ", coins " + complete.TotalCoins.text);
	}
}
