/*
 * Drives the house mode through typed commands: locked and unlocked level choices, the frozen
 * start behind the objective, the timed hint, cutscene ends, pause and restart, aiming, keys,
 * doors, finishing and failing. Each test starts a new run through Run or Open, and every Then
 * replaces printed with that call's output, so ad counts cover only the latest step. The waits are
 * in scaled time, which is why several tests check whether Time.timeScale is 0 or 1 before
 * waiting.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HouseTests : Play
{
	/// <summary>
	/// Any colour but pure red reads as white, which is enough for the two states the crosshair
	/// takes.
	/// </summary>
	static string Crosshair() => Find("crossair").GetComponent<Image>().color.Equals(Color.red) ? "red" : "white";

	[Fact]
	public void LevelSelectionOpensTheUnlockedLevels()
	{
		// LevelNo2 is set first so that the later asserts can show that choosing a house level
		// resets it to 0.
		Run("set LevelNo2 1", "call onPlay", "call house", "call OnLevelSelect 2");
		Assert.Equal(1, Stored("UnlockLevels"));
		Assert.False(Shown("lock1"));
		Assert.True(Shown("lock2"));
		Assert.False(Shown("Loading"));
		// The refused choice of a locked level writes nothing, so the missing key still reads 0.
		Assert.Equal(0, Stored("LevelNo"));

		Then("call OnLevelSelect 1", "wait 2.8");
		Assert.True(Shown("Loading"));
		Assert.Equal(1, Stored("LevelNo"));
		Assert.Equal(0, Stored("LevelNo2"));
		Assert.Equal(1, Count("Ad: show BackInterstitial"));
		Assert.Equal("LevelSelection", Engine.scene);
		Then("wait 0.2");
		Assert.Equal("GamePlay", Engine.scene);

		// A stored 12 is capped to the ten house levels, and all ten locks are then hidden.
		Run("set UnlockLevels 12", "call house");
		Assert.Equal(10, Stored("UnlockLevels"));
		Assert.DoesNotContain(Enumerable.Range(1, 10), n => Shown("lock" + n));
		Then("call onBack");
		Assert.Equal("MainMenu", Engine.scene);
		Assert.Equal(1, Count("Ad: show unity"));
	}

	[Fact]
	public void LevelStartsFrozenBehindItsObjective()
	{
		Open("house", 3);
		// Of these names, only Levels1 should be inactive, because the chosen level's root,
		// objective and key counter come up with the Player.
		Assert.Equal(new[] { "Levels3", "Objective", "Objective3", "keycount3", "Player" }, new[] { "Levels1", "Levels3", "Objective", "Objective3", "keycount3", "Player" }.Where(n => Find(n).activeSelf));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Count("Ad: banner TopRightBanner"));

		// After the objective is dismissed the time scale is 1, so the wait runs in real steps: at
		// 4.8 the hint still shows, and by 5 it gives way to the controls.
		Then("call _ObjectiveOK", "wait 4.8");
		Assert.False(Shown("Objective"));
		Assert.True(Shown("HintImg"));
		Assert.Equal(1, Time.timeScale);
		Then("wait 0.2");
		Assert.False(Shown("HintImg"));
		Assert.True(Shown("controlls") && Shown("Plusmark"));

		// Each cutscene end hides its cutscene and puts the Player exactly at that level's start
		// point, rotation included.
		for (int n = 1; n <= 4; n++)
		{
			Then("call L" + n + "_cutsceneEnd");
			Assert.False(Find("cutscene" + n).activeSelf);
			Assert.Equal(Find("Level_start_point" + n).transform.position, Find("Player").transform.position);
			Assert.Equal(Find("Level_start_point" + n).transform.rotation, Find("Player").transform.rotation);
		}
	}

	[Fact]
	public void PauseResumeRestartAndMainMenu()
	{
		Open("house", 1);
		// Pause shows its box and ad at once but only freezes time one frame later, as the next
		// check shows.
		Then("call _ObjectiveOK", "call Pause");
		Assert.True(Shown("Pause_Dialouge_Box"));
		Assert.Equal(1, Count("Ad: show LevelCompleteOrPause"));
		Assert.Equal(1, Time.timeScale);
		Then("wait 0.1");
		Assert.Equal(0, Time.timeScale);
		Then("call Resume");
		Assert.False(Shown("Pause_Dialouge_Box"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, Count("Ad: banner TopRightBanner"));
		// Resuming straight after a pause must cancel that delayed freeze, so a full second later
		// time still runs.
		Then("call Pause", "call Resume", "wait 1");
		Assert.Equal(1, Time.timeScale);

		// Restart reloads GamePlay, and the static instance must point at the new scene's
		// GameManager rather than the destroyed one.
		var before = GameManager.instance;
		Then("call Restart");
		Assert.Equal("GamePlay", Engine.scene);
		Assert.NotSame(before, GameManager.instance);
		Assert.Same(Find("GameManager").GetComponent<GameManager>(), GameManager.instance);
		Then("call MainMenu");
		Assert.Equal("MainMenu", Engine.scene);
	}

	[Fact]
	public void AimingAndTheHand()
	{
		Open("house", 1);
		foreach (var (tag, colour, hand) in new[] { ("Key", "red", true), ("Untagged", "white", false), ("simpledoor", "red", true), ("Complete", "red", true) })
		{
			Then("aim " + tag);
			Assert.Equal(colour, Crosshair());
			Assert.Equal(hand, Shown("Hand"));
		}

		// With key1 hidden, aiming at Key again no longer lights the crosshair or the hand.
		Then("aim Key", "call HandClick", "aim Key");
		Assert.False(Shown("key1"));
		Assert.Equal("1", Find("keyscount").GetComponent<Text>().text);
		Assert.Equal("white", Crosshair());
		Assert.False(Shown("Hand"));
		// The hand from Complete stays up, and clicking it with no key aimed must throw nothing;
		// an exception would be printed by its type name.
		Then("aim Complete", "aim Key", "call HandClick");
		Assert.True(Shown("Hand"));
		Assert.DoesNotContain("Exception", printed);

		Then("call _ObjectiveOK", "aim simpledoor", "call HandClick");
		Assert.Equal("R1_Left", Find("simpledoor").GetComponent<Animation>().played);
		Assert.Equal("R1_Right", Find("d").GetComponent<Animation>().played);
		Assert.True(AudioOn("dooraudio"));
		Then("wait 5");
		Assert.False(AudioOn("dooraudio"));
	}

	[Fact]
	public void FinishingALevel()
	{
		// On level 2 one key is not enough: the drop plays, and the level stays unfinished.
		Open("house", 2);
		Then("call _ObjectiveOK", "aim Key", "call HandClick", "aim Complete", "call HandClick", "wait 5");
		Assert.True(Find("dropn").GetComponent<Animator>().enabled && AudioOn("dropn"));
		Assert.False(Shown("Level_Complete_Dialogbox"));
		Assert.Equal(2, Stored("UnlockLevels"));

		// The second key finishes it, and the dialog and unlock come only after 5 of scaled time.
		Then("aim Key", "call HandClick", "aim Complete", "call HandClick", "wait 4.8");
		Assert.False(Shown("Level_Complete_Dialogbox"));
		Then("wait 0.2");
		Assert.Equal(3, Stored("UnlockLevels"));
		Assert.True(Shown("Level_Complete_Dialogbox"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Count("Ad: show LevelCompleteOrPause"));

		Then("call Next");
		Assert.Equal(3, Stored("LevelNo"));
		Assert.True(Shown("Levels3"));
		// With LevelNo at 10, Next has no further level and goes back to selection.
		Then("set LevelNo 10", "call Next");
		Assert.Equal("LevelSelection", Engine.scene);

		Open("house", 1);
		// Finishing level 1 with 5 already unlocked must not lower the stored count.
		Then("set UnlockLevels 5", "call _ObjectiveOK", "aim Key", "call HandClick", "aim Complete", "call HandClick", "wait 5");
		Assert.Equal(5, Stored("UnlockLevels"));
		Assert.True(Shown("Level_Complete_Dialogbox"));

		Open("house", 1);
		Then("call LevelFail");
		Assert.True(Shown("Level_Fail"));
		Assert.Equal(1, Count("Ad: show LevelCompleteOrPause"));
		Assert.Equal(0, Time.timeScale);
		// The completion dialog still freezes time even after Resume was called on the fail
		// screen.
		Then("call Resume", "call levelcomoletedilaouge");
		Assert.True(Shown("Level_Complete_Dialogbox"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void LevelSelectionAndPlayApplyTheStoredSound()
	{
		Run("set Sound 1", "call house");
		Assert.True(AudioOn("audiosource"));
		// Open starts a new run with no Sound stored, so both gameplay sources stay off until
		// Sound is set and the scene reloads.
		Open("house", 1);
		Assert.False(AudioOn("audiosource1") || AudioOn("audiosource2"));
		Then("set Sound 1", "call Restart");
		Assert.True(AudioOn("audiosource1") && AudioOn("audiosource2"));
	}
}
