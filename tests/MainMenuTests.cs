/*
 * Checks the main menu from a new run: how stored sound, quality and privacy consent are applied
 * on opening, the consent buttons, the mode panel, the settings dialog and the store links. Ad
 * requests each print one line, so the tests compare that printed output to check which ads a
 * button shows and in what order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : Play
{
	[Fact]
	public void OpeningTheMenuAppliesWhatIsStored()
	{
		// With nothing stored, the privacy dialogue shows, sound is off and one banner is
		// requested.
		Run("show");
		Assert.True(Shown("PrivacyDialogue"));
		Assert.True(Shown("off"));
		Assert.False(Shown("on"));
		Assert.False(AudioOn("audiosource"));
		Assert.Equal(1, Count("Ad: banner TopRightBanner"));

		// The stored quality 3 selects the medium marker and is passed on to QualitySettings.
		Run("set Sound 1", "set qualitylvl 3", "set PrivacyCheck 1", "show");
		Assert.True(AudioOn("audiosource"));
		Assert.True(Shown("on"));
		Assert.False(Shown("off"));
		Assert.True(Shown("Mediumquality"));
		Assert.False(Shown("highquality") || Shown("lowquality") || Shown("PrivacyDialogue"));
		Assert.Equal(3, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void AgreeStoresConsentAndDeclineOnlyOpensThePolicy()
	{
		// Agreeing also stores Sound as 1 and turns the audio on.
		Run("call AgreeButton");
		Assert.Equal(1, Stored("PrivacyCheck"));
		Assert.Equal(1, Stored("Sound"));
		Assert.True(AudioOn("audiosource"));
		Assert.False(Shown("PrivacyDialogue"));

		// Declining only opens the policy page; PrivacyCheck stays unset and the dialogue stays
		// up.
		Run("call Decline");
		Assert.Equal(1, Count("OpenURL https://studio.example/2019/03/privacy-policy.html"));
		Assert.Equal(0, Stored("PrivacyCheck"));
		Assert.True(Shown("PrivacyDialogue"));
	}

	[Fact]
	public void PlayShowsTheModesAndBackReturnsWithAds()
	{
		Run("call onPlay");
		Assert.True(Shown("modes"));
		Assert.False(Shown("Mains"));

		Then("call backmode");
		Assert.True(Shown("Mains"));
		Assert.False(Shown("modes"));
		// backmode prints exactly these three lines in this order, the banner hidden first and
		// then both interstitials.
		Assert.Equal(new[] { "Ad: banner hidden", "Ad: show unity", "Ad: show startapp" }, printed.Trim().Split('\n'));
	}

	[Fact]
	public void SettingsSetQualityAndSound()
	{
		Run("call onOption");
		Assert.True(Shown("SettingDialouge"));
		Then("call OptionDialougeHide");
		Assert.False(Shown("SettingDialouge"));
		Assert.Equal(1, Count("Ad: show startapp"));

		// Each button stores its level, applies it and leaves only its own marker shown: 5 high, 3
		// medium, 0 low.
		foreach (var (button, level, marker) in new[] { ("OnHighQuality", 5, "highquality"), ("OnMediumQuality", 3, "Mediumquality"), ("OnLowQuality", 0, "lowquality") })
		{
			Then("call " + button);
			Assert.Equal(level, Stored("qualitylvl"));
			Assert.Equal(level, QualitySettings.GetQualityLevel());
			Assert.Equal(new[] { marker }, new[] { "highquality", "Mediumquality", "lowquality" }.Where(Shown));
		}

		Then("call SoundOn");
		Assert.Equal(1, Stored("Sound"));
		Assert.True(AudioOn("audiosource") && Shown("on") && !Shown("off"));
		Then("call Soundoff");
		Assert.Equal(0, Stored("Sound"));
		Assert.False(AudioOn("audiosource") || Shown("on") || !Shown("off"));
	}

	[Fact]
	public void RateMoreAndExit()
	{
		// Each call prints one line, and across the three the unity ad shows once.
		Run("call onRateus", "call onMoreApp", "call Exit");
		Assert.Equal(1, Count("OpenURL https://play.google.com/store/apps/details?id=" + Application.identifier));
		Assert.Equal(1, Count("OpenURL https://play.google.com/store/apps/developer?id=Sample+Developer"));
		Assert.Equal(1, Count("Application.Quit"));
		Assert.Equal(1, Count("Ad: show unity"));
	}
}
