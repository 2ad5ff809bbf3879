/*
 * Drives each scene through Play, which loads it through the example's Scene and runs its steps,
 * then checks saved values through PlayerPrefs, what is shown through Shown and Find, and the
 * engine's recorded loads, urls, sounds, quit flag and ad counts. Run adds steps to a scene that
 * is already loaded, so state builds up within a test. A second Play rebuilds the objects and
 * clears loads, urls and sounds, but keeps saved values and the ad counters. Values set before
 * Play stand for what an earlier run saved.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each thing the scenes let a player do, scene by scene.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void MenuFirstStartSavesSettingsAndShowsBanner ()
	{
		Scene s = Play("JetMenu");
		// GetString gives an empty string for a missing key, so each key must have been written as
		// the text True or False on the first start.
		Assert.Equal(new[] { "True", "True", "False" }, new[] { "SoundOn", "MusicOn", "AdsRemoved" }.Select(k => PlayerPrefs.GetString(k)));
		Shown(s, true, "soundOnBtn", "musicOnBtn");
		Shown(s, false, "soundOffBtn", "musicOffBtn");
		Assert.True(Ads.bannerShown);
	}

	[Fact]
	public void SoundAndMusicButtonsSaveAndSwap ()
	{
		// Each step calls the public method of that name on a scene script, then runs one frame.
		Scene s = Play("JetMenu", "SoundOnBtn", "MusicOnBtn");
		Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		Shown(s, true, "soundOffBtn", "musicOffBtn");
		Shown(s, false, "soundOnBtn", "musicOnBtn");
		Assert.False(Get<AudioSource>(s, "music").enabled);
		// Sounds count from this scene's load, so the two presses left one recorded sound.
		Assert.Single(AudioSource.played);
		Run(s, "SoundOffBtn", "MusicOffBtn");
		Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
		Shown(s, true, "soundOnBtn", "musicOnBtn");
		Shown(s, false, "soundOffBtn", "musicOffBtn");
		Assert.True(Get<AudioSource>(s, "music").enabled);
		Assert.Equal(2, AudioSource.played.Count);
	}

	[Fact]
	public void SettingsOpenAndCloseWithTheBanner ()
	{
		Scene s = Play("JetMenu", "SettingsBtn");
		Shown(s, true, "settingPanel");
		Shown(s, false, "mainPanel");
		Assert.False(Ads.bannerShown);
		// settingOff's frame plus wait:1.4 (44 frames plus one) comes to 46 frames, about 1.44 s,
		// by which time the banner is back but the panel is still up.
		Run(s, "settingOff", "wait:1.4");
		Assert.True(Ads.bannerShown);
		Shown(s, true, "settingPanel");
		// Four more frames, 0.125 s, and the panel is gone.
		Run(s, "wait:0.1");
		Shown(s, false, "settingPanel");
		Shown(s, true, "mainPanel");
	}

	[Fact]
	public void EscapeTogglesQuitPanelAndQuitYesQuits ()
	{
		Scene s = Play("JetMenu", "Escape");
		Shown(s, true, "quitPanel");
		Shown(s, false, "mainPanel", "settingBtn");
		Run(s, "Escape");
		Shown(s, false, "quitPanel");
		Run(s, "Escape", "QuitNo");
		Shown(s, false, "quitPanel");
		Shown(s, true, "mainPanel", "settingBtn");
		Assert.False(Application.quit);
		Run(s, "QuitYes");
		Assert.True(Application.quit);
	}

	[Fact]
	public void PlayLoadsTheLevelWithOneInterstitialARun ()
	{
		Scene s = Play("JetMenu", "PlayBtn");
		Assert.Equal(new[] { "GameStore" }, Loads);
		Shown(s, false, "playBtn", "settingBtn");
		Shown(s, true, "loadingTex");
		Assert.Equal(1, Ads.interstitialsShown);
		// Reloading clears loads but not AdsManager, whose count stays 1, so a second Play shows
		// no new interstitial.
		Play("JetMenu", "PlayBtn");
		Assert.Equal(1, Ads.interstitialsShown);
	}

	[Fact]
	public void LinksShareAndInfo ()
	{
		Scene s = Play("JetMenu", "ShareBtn", "MoreAppsBtn", "FaceBookBtn", "InfoBtn");
		Assert.Equal("Jet Air Strike: ", SocialNetworks.sharedText);
		Assert.Contains("details?id=", SocialNetworks.sharedURL);
		// Both link buttons recorded a url, and the Facebook one came second.
		Assert.Equal(2, Application.urls.Count);
		Assert.Contains("facebook", Application.urls[1]);
		Shown(s, true, "infoText");
		Run(s, "crossClicked", "NoAdsBtn");
		Shown(s, false, "infoText");
		// Six steps here recorded five sounds since the load.
		Assert.Equal(5, AudioSource.played.Count);
	}

	[Fact]
	public void StoreFirstStartSavesTheStockAndTurnsTheRotator ()
	{
		// Both start out so that the store itself must hide the banner for the check below to
		// pass.
		PlayerPrefs.SetString("AdsRemoved", "False");
		Ads.ShowBanner();
		// wait:1 adds 32 frames, so about a second after the load the rotator is between 34 and 40
		// degrees.
		Scene s = Play("JetStore", "wait:1");
		Assert.Equal(0, PlayerPrefs.GetInt("TotalCash"));
		Assert.All(Enumerable.Range(0, 11), i => Assert.Equal("True", PlayerPrefs.GetString("Jet" + i + "Purchased")));
		Assert.Equal(0, PlayerPrefs.GetInt("JetSelected"));
		// Fresh stock reads no cash, 10 guided missiles and 15 missiles, and Jet0's price is 0.
		Assert.Equal(new[] { "0", "10", "15", "0" }, new[] { "totalCashText", "totalGuidedMissilesText", "totalMissilesText", "PriceTag" }.Select(n => Text(s, n)));
		Assert.False(Ads.bannerShown);
		Assert.InRange(Get<RectTransform>(s, "rotatorPanel").localEulerAngles.z, 34, 40);
	}

	[Fact]
	public void TabsShowTheirListPanelButtonsPriceAndAngle ()
	{
		Scene s = Play("JetStore");
		string[] lists = { "AllJets", "AllGuidedMissiles", "AllMissiles", "AllCoins", "jetsPanel", "guidedMissilesPanel", "missilesPanel", "coinsPanel" };
		foreach (var tab in new[] { ("GuidedMissilesSelected", 1, "200", true), ("MissilesSelected", 2, "100", true), ("CoinsSelected", 3, "100", false), ("JetsSelected", 0, "0", false) })
		{
			Run(s, tab.Item1, "wait:3");
			// After three seconds the rotator sits within half a degree of 40 minus 20 per tab: 20
			// for guided missiles, 0 for missiles, -20 for coins and 40 for jets.
			Assert.InRange(Get<RectTransform>(s, "rotatorPanel").localEulerAngles.z, 39.5f - 20 * tab.Item2, 40.5f - 20 * tab.Item2);
			// Only the tab's list and its panel, four places further on in lists, are left shown.
			Assert.Equal(new[] { lists[tab.Item2], lists[tab.Item2 + 4] }, lists.Where(n => s.Find(n).activeSelf));
			Assert.Equal(tab.Item3, Text(s, "PriceTag"));
			Shown(s, tab.Item4, "BuyButtonNormalGO");
			Shown(s, tab.Item1 == "JetsSelected", "EquippedJets");
			Shown(s, false, "SelectBtn");
		}
		// A bought jet that is not the selected one keeps its Select button across tabs.
		Run(s, "UpwardSelectionBtn", "MissilesSelected", "JetsSelected");
		Shown(s, true, "SelectBtn");
		Shown(s, false, "EquippedJets");
	}

	[Fact]
	public void ArrowsStepThroughTheItems ()
	{
		Scene s = Play("JetStore", "UpwardSelectionBtn");
		Shown(s, true, "Jet1", "SelectBtn");
		// Jet1 is bought already, so it offers Select rather than Buy.
		Shown(s, false, "Jet0", "EquippedJets", "BuyBtn");
		Assert.Equal("500", Text(s, "PriceTag"));
		Run(s, "DownwardSelectionBtn");
		Shown(s, true, "Jet0", "EquippedJets");
		Shown(s, false, "Jet1", "SelectBtn");
		Assert.Equal("0", Text(s, "PriceTag"));
	}

	[Fact]
	public void BuyingPacksTakesTheCoins ()
	{
		PlayerPrefs.SetInt("TotalCash", 1000);
		// Missile pack 0 costs 100 and pack 1 of guided missiles 350: 1000 - 100 - 350 = 550, with
		// missiles 15 + 10 = 25 and guided missiles 10 + 10 = 20.
		Scene s = Play("JetStore", "MissilesSelected", "BuyWithCoins", "GuidedMissilesSelected", "UpwardSelectionBtn", "BuyWithCoins");
		Assert.Equal(550, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal(25, PlayerPrefs.GetInt("NoOfMissiles"));
		Assert.Equal(20, PlayerPrefs.GetInt("NoOfGuidedMissiles"));
		Assert.Equal(new[] { "550", "20", "25" }, new[] { "totalCashText", "totalGuidedMissilesText", "totalMissilesText" }.Select(n => Text(s, n)));
		Shown(s, true, "PurchasedTexture", "GUIMissilesStar", "MissilesStart");
		// The first buy takes 550 down to 200; the second finds 200 below 350 and opens the
		// not-enough-coins panel instead.
		Run(s, "BuyWithCoins", "BuyWithCoins");
		Assert.Equal(200, PlayerPrefs.GetInt("TotalCash"));
		Shown(s, true, "notEnoughCOins", "fakeEnoughCoinsBlocker");
		Run(s, "cancelClicked");
		Shown(s, false, "notEnoughCOins", "fakeEnoughCoinsBlocker");
		// GetCoins closes that panel and switches to the coins tab.
		Run(s, "BuyWithCoins", "GetCoinsClicked");
		Shown(s, false, "notEnoughCOins", "fakeEnoughCoinsBlocker", "AllGuidedMissiles");
		Shown(s, true, "AllCoins", "coinsPanel");
	}

	[Fact]
	public void SelectionDoneEquipsTheShownJet ()
	{
		// Two steps up from Jet0 show Jet2, which SelectionDone saves as the equipped jet.
		Scene s = Play("JetStore", "UpwardSelectionBtn", "UpwardSelectionBtn", "SelectionDone");
		Assert.Equal(2, PlayerPrefs.GetInt("JetSelected"));
		Shown(s, true, "EquippedJets");
		Shown(s, false, "SelectBtn", "BuyBtn");
	}

	[Fact]
	public void NextLoadsTheMapAndEscapeTheMainMenu ()
	{
		Scene s = Play("JetStore", "NextBtn", "Escape");
		// Loads pile up until the next Load, so both requests stay in order.
		Assert.Equal(new[] { "LevelMap", "JetAirMainMenu" }, Loads);
		Shown(s, true, "loadingTex");
		Shown(s, false, "nextBtnGO");
	}

	[Fact]
	public void MissionButtonOpensThePanelAndPlayLoadsItsLevel ()
	{
		// The argument goes as a string, or as the Image on Level3 if the method takes an Image.
		Scene s = Play("LevelMap", "MissionBtnClicked:Level3");
		Shown(s, true, "MissionPanel", "mapUpperLayer");
		Run(s, "CrossClicked");
		Shown(s, false, "MissionPanel", "mapUpperLayer");
		Run(s, "MissionBtnClicked:Level3", "PlayBtnClicked");
		Assert.Equal(new[] { "Level3" }, Loads);
		Shown(s, true, "loadingTex");
		Shown(s, false, "missionDescText", "playBtn");
	}

	[Fact]
	public void LevelsOpenUpToTheUnlockedOneWithStars ()
	{
		// With level 3 unlocked and only star1 saved, Level2 and Level3 open and Level4 stays
		// locked.
		PlayerPrefs.SetInt("UnLockedLevel", 3);
		PlayerPrefs.SetFloat("star1", 0.5f);
		Scene s = Play("Levels");
		foreach (string level in new[] { "Level2", "Level3" })
		{
			Assert.True(Get<Button>(s, level).enabled);
			Assert.False(Get<Image>(s, level + "/Lock").enabled);
			Assert.True(Get<Text>(s, level + "/Text").enabled);
		}
		Assert.False(Get<Button>(s, "Level4").enabled);
		// Only the highest unlocked level, Level3, shows Image1 and Image2.
		Shown(s, true, "Star1", "Star1bg", "Star2", "Level3/Image1", "Level3/Image2");
		Shown(s, false, "Star3", "Level1/Image1", "Level2/Image1");
		Assert.Equal(0.5f, Get<Image>(s, "Star1").fillAmount);
		// Star2 is shown with fill 0, since no star2 value is saved.
		Assert.Equal(0f, Get<Image>(s, "Star2").fillAmount);
		Assert.True(Ads.bannerShown);
		Run(s, "Escape");
		Assert.Equal(new[] { "store" }, Loads);
	}

	[Fact]
	public void VolumeBarsSaveAndApplyTheirSteps ()
	{
		Scene s = Play("MainMenu");
		// With nothing saved, the menu stores sound 0.6 and music 0.3, and the music bar shows
		// three times that, 0.9.
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("sound"));
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("music"));
		Assert.Equal(0.9f, Get<Image>(s, "musicBar").fillAmount, 4);
		Assert.Equal(0.3f, Get<AudioSource>(s, "Main Camera").volume);
		Run(s, "soundIncrease:soundBar", "soundIncrease:soundBar", "soundDecrease:soundBar", "MusicDecrease:musicBar", "MusicDecrease:musicBar", "MusicIncrease:musicBar");
		// Two steps up and one down leave sound at 0.671, and the bar, the saved value and
		// Sound2's volume all agree.
		Assert.Equal(0.671f, PlayerPrefs.GetFloat("sound"), 4);
		Assert.Equal(0.671f, Get<Image>(s, "soundBar").fillAmount, 4);
		Assert.Equal(0.671f, Get<AudioSource>(s, "Sound2").volume, 4);
		Assert.Equal(0.829f, Get<Image>(s, "musicBar").fillAmount, 4);
		// Saved music is the bar's fill divided by three, and the camera's source plays at that
		// value.
		Assert.Equal(0.829f / 3, PlayerPrefs.GetFloat("music"), 4);
		Assert.Equal(0.829f / 3, Get<AudioSource>(s, "Main Camera").volume, 4);
	}

	[Fact]
	public void MenusSwitchAndClicksSoundAtTheSavedVolume ()
	{
		Scene s = Play("MainMenu", "settings");
		Shown(s, true, "Setting");
		Shown(s, false, "Menu");
		Run(s, "back");
		Shown(s, true, "Menu");
		Shown(s, false, "Setting");
		Run(s, "settings", "Escape");
		// Escape from the settings goes back to the menu without opening the quit dialog.
		Shown(s, false, "Setting", "quitdialog");
		Run(s, "Escape");
		Shown(s, true, "quitdialog");
		Shown(s, false, "Menu");
		Run(s, "Escape", "Escape", "Dissmissquit");
		Shown(s, false, "quitdialog");
		Shown(s, true, "Menu");
		Run(s, "QuitApp");
		Assert.True(Application.quit);
		// Each of the nine steps played one click at the saved sound volume.
		Assert.All(AudioSource.played, p => Assert.Equal(("click", 0.6f), p));
		Assert.Equal(9, AudioSource.played.Count);
	}

	[Fact]
	public void PlayLoadsTheStoreWithOneInterstitialARunAndLinksOpen ()
	{
		Play("MainMenu", "play", "more", "Rate", "share");
		Assert.Equal(new[] { "store" }, Loads);
		// Only one interstitial, and the reload below keeps that count for the run.
		Assert.Equal(1, Ads.interstitialsShown);
		Assert.Equal(2, Application.urls.Count);
		Assert.Equal("Fighter Jet DogFight Chase", SocialNetworks.sharedText);
		Play("MainMenu", "play");
		Assert.Equal(1, Ads.interstitialsShown);
	}

	[Fact]
	public void LoadLevelSavesTheLevelAndLoadsTheCockpit ()
	{
		// The chosen level is saved for later, and the cockpit scene mission2 is loaded first.
		Play("Mission", "LoadLevel:Level2");
		Assert.Equal("Level2", PlayerPrefs.GetString("level"));
		Assert.Equal(new[] { "mission2" }, Loads);
	}

	[Fact]
	public void CanopyDownLoadsTheSavedLevelFiveSecondsLater ()
	{
		PlayerPrefs.SetString("level", "Level4");
		// With the call at time t, the frames end at t + 158/32 = t + 4.9375, so nothing has
		// loaded yet.
		Scene s = Play("Mission", "canopyDown", "wait:4.9");
		Assert.Equal(1, Get<Animator>(s, "Canopy").integers["CockpitDown"]);
		Assert.Equal(new[] { "ButtonClick", "CanopyDownSound" }, AudioSource.played.Select(p => p.clip));
		Assert.Empty(Loads);
		// Four more frames bring the time to t + 5.0625, past five seconds, and Level4 loads.
		Run(s, "wait:0.1");
		Assert.Equal(new[] { "Level4" }, Loads);
		Run(s, "wait:1");
		// A second later the bar's x scale reads 2.
		Assert.Equal(2, s.Find("bar").transform.localScale.x);
	}

	[Fact]
	public void DragsPrintTheirSwipe ()
	{
		// Points rising from 400 to 435 print right, and falling from 500 to 465 print left;
		// GameTest catches the console.
		Play("Flight", "drag:400,420,435", "drag:500,480,465");
		Assert.Equal("right\nleft\n", printed.ToString().Replace("\r", ""));
	}

	[Fact]
	public void RadarBlockerSwitchesThePlayersRadar ()
	{
		// Switching the blocker on wakes it, and the player's radar is then disabled; switching it
		// off enables the radar again.
		Scene s = Play("Flight", "on:RadarBlocker");
		Assert.False(Get<RadarSystem>(s, "Player").enabled);
		Run(s, "off:RadarBlocker");
		Assert.True(Get<RadarSystem>(s, "Player").enabled);
	}
}
