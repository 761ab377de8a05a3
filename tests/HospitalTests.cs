/*
 * Plays the hospital mode the way a player would and checks what each step leaves behind: the
 * stored keys, the objects shown, the time scale and the ad lines printed. One test walks from
 * level selection into a level. The other covers the final door, the level-complete dialog and its
 * Next2 and Restart2 buttons.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HospitalTests : Play
{
	/// <summary>
	/// These are the root names of the ten levels, so a test can check that only the chosen level's
	/// root is active.
	/// </summary>
	static readonly string[] Levels = Enumerable.Range(1, 10).Select(n => "Levels" + n).ToArray();

	[Fact]
	public void LevelSelectionOpensTheUnlockedHospitalLevels()
	{
		// Only level 1 is unlocked, so its lock child stays active, OnLevelSelect 2 finds it shown
		// and does nothing, and no Loading panel appears.
		Run("call onPlay", "call hospital", "call OnLevelSelect 2");
		Assert.Equal("LevelSelection 1", Engine.scene);
		// The key was missing and read as 0, and LevelSelection2.Start stored 1 in its place.
		Assert.Equal(1, Stored("UnlockLevels2"));
		Assert.False(Shown("lock1"));
		Assert.True(Shown("lock2"));
		Assert.False(Shown("Loading"));

		// Playing house level 3 first leaves its own LevelNo behind, so the later asserts show the
		// hospital choice overwriting it with 0; the stored 9 is capped to 5 by Start.
		Run("set UnlockLevels 3", "call house", "call OnLevelSelect 3", "wait 3", "call MainMenu", "set UnlockLevels2 9", "call hospital");
		Assert.Equal(5, Stored("UnlockLevels2"));
		Assert.DoesNotContain(Enumerable.Range(1, 5), n => Shown("lock" + n));
		// At 2.8 of scaled time the 3-second Invoke of Delay has not come due yet.
		Then("call OnLevelSelect 5", "wait 2.8");
		Assert.Equal(5, Stored("LevelNo2"));
		Assert.Equal(0, Stored("LevelNo"));
		// printed holds only the output of the latest Then, so this counts the interstitial from
		// OnLevelSelect 5 alone.
		Assert.Equal(1, Count("Ad: show BackInterstitial"));
		Then("wait 0.2");
		Assert.Equal("GamePlayHospital", Engine.scene);
		Assert.Equal(new[] { "Levels5" }, Levels.Where(n => Engine.objects.Any(o => o.name == n && o.activeSelf)));
		Assert.True(Shown("Objective"));
		Assert.Equal(0, Time.timeScale);
		Then("call _ObjectiveOK");
		Assert.True(Shown("HintImg"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TheFinalDoorEndsTheLevel()
	{
		Open("hospital", 1);
		Then("call _ObjectiveOK", "aim CompleteDoor");
		// Aiming at the CompleteDoor tag turns the crosshair red and shows the hand.
		Assert.True(Find("crossair").GetComponent<Image>().color.Equals(Color.red) && Shown("Hand"));
		Then("aim finaldoor", "call HandClick");
		Assert.Equal("R1_Left", Find("finaldoor").GetComponent<Animation>().played);
		Assert.Equal("R1_Right", Find("f").GetComponent<Animation>().played);
		Assert.True(AudioOn("dooraudio"));
		Then("wait 5");
		Assert.False(AudioOn("dooraudio"));
		Assert.Equal(2, Stored("UnlockLevels2"));
		Assert.True(Shown("Level_Complete_Dialogbox"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Count("Ad: show LevelCompleteOrPause"));
		// A second click after completion must not start the door sound again.
		Then("call HandClick");
		Assert.False(AudioOn("dooraudio"));

		Then("call Next2");
		Assert.Equal(2, Stored("LevelNo2"));
		Assert.True(Shown("Levels2"));
		Then("call Restart2");
		Assert.Equal("GamePlayHospital", Engine.scene);
		Assert.True(Shown("Levels2"));

		Open("hospital", 5);
		Then("call _ObjectiveOK", "aim finaldoor", "call HandClick", "wait 5");
		// Finishing level 5 stores 6, which LevelSelection2.Start would cap back to 5; Next2 from
		// the last level returns to selection.
		Assert.Equal(6, Stored("UnlockLevels2"));
		Then("call Next2");
		Assert.Equal("LevelSelection 1", Engine.scene);
	}
}
