/*
 * Tests of the game's scenes, run on prepared PlayerPrefs values: each test sets saved keys,
 * starts a scene with Play (optionally followed by named actions), triggers more with Run, then
 * checks which objects are shown, texts, fill amounts, saved keys, scene loads and printed output.
 * Together they pin saved settings, store arrows and purchases, level unlocking, volume limits,
 * one-shot loads, Escape handling and touch guards.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void FirstStartsKeepSavedValues ()
	{
		PlayerPrefs.SetString("SoundOn", "False");
		PlayerPrefs.SetString("MusicOn", "False");
		PlayerPrefs.SetString("AdsRemoved", "True");
		PlayerPrefs.SetInt("TotalCash", 70);
		PlayerPrefs.SetInt("NoOfMissiles", 3);
		PlayerPrefs.SetFloat("sound", 0.2f);
		Scene s = Play("JetMenu");
		Shown(s, true, "soundOffBtn", "musicOffBtn");
		Shown(s, false, "soundOnBtn", "musicOnBtn");
		Assert.False(Ads.bannerShown);
		Assert.False(Get<AudioSource>(s, "music").enabled);
		s = Play("JetStore");
		Assert.Equal("70", Text(s, "totalCashText"));
		Assert.Equal("3", Text(s, "totalMissilesText"));
		s = Play("MainMenu");
		Assert.Equal(0.2f, Get<Image>(s, "soundBar").fillAmount);
		// Opening the menu must not overwrite the saved values with defaults.
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("sound"));
		Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
	}

	[Fact]
	public void StoreArrowsStopAtTheFirstAndLastItem ()
	{
		Scene s = Play("JetStore");
		// Each tuple holds the tab's toggle, its item name prefix and its item count; Down on the
		// first item must stay on item 0, and Up pressed count times, one more than needed, must
		// stop on item count-1.
		foreach (var tab in new[] { ("JetsSelected", "Jet", 11), ("GuidedMissilesSelected", "GuidedMissiles", 3), ("MissilesSelected", "Missiles", 3), ("CoinsSelected", "Coins", 3) })
		{
			Run(s, tab.Item1, "DownwardSelectionBtn");
			Shown(s, true, tab.Item2 + 0);
			Run(s, Times(tab.Item3, "UpwardSelectionBtn"));
			Shown(s, true, tab.Item2 + (tab.Item3 - 1));
			// Exactly one item of the tab may be active after the clamping.
			Assert.Single(Enumerable.Range(0, tab.Item3), i => s.Find(tab.Item2 + i).activeSelf);
		}
		Run(s, "JetsSelected");
		Assert.Equal("5000", Text(s, "PriceTag"));
	}

	[Fact]
	public void BuyingAnUnpurchasedJetNeedsItsPriceThenEquipsIt ()
	{
		PlayerPrefs.SetInt("JetSelected", 0);
		PlayerPrefs.SetInt("TotalCash", 400);
		// Up from jet 0 selects jet 1, which has no Purchased key.
		Scene s = Play("JetStore", "UpwardSelectionBtn");
		Shown(s, true, "BuyBtn");
		Shown(s, false, "SelectBtn", "EquippedJets");
		Run(s, "BuyWithCoins");
		// With 400 coins the purchase is refused and nothing is written.
		Assert.Equal(400, PlayerPrefs.GetInt("TotalCash"));
		Assert.False(PlayerPrefs.HasKey("Jet1Purchased"));
		Shown(s, true, "notEnoughCOins");
		PlayerPrefs.SetInt("TotalCash", 600);
		// The popup is closed before retrying; 600 coins minus the jet's price leave 100, so the
		// price is 500.
		Run(s, "cancelClicked", "BuyWithCoins");
		Assert.Equal(100, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal("True", PlayerPrefs.GetString("Jet1Purchased"));
		Assert.Equal(1, PlayerPrefs.GetInt("JetSelected"));
		Assert.Equal("100", Text(s, "totalCashText"));
		Shown(s, true, "EquippedJets");
		Shown(s, false, "BuyBtn", "notEnoughCOins");
	}

	[Fact]
	public void BuyingMissilesWithTooFewCoinsTakesNothing ()
	{
		PlayerPrefs.SetInt("TotalCash", 99);
		Scene s = Play("JetStore", "MissilesSelected", "BuyWithCoins");
		Assert.Equal(99, PlayerPrefs.GetInt("TotalCash"));
		// The refused purchase leaves the missile count at 15.
		Assert.Equal(15, PlayerPrefs.GetInt("NoOfMissiles"));
		Shown(s, true, "notEnoughCOins", "fakeEnoughCoinsBlocker");
		Shown(s, false, "PurchasedTexture");
	}

	[Fact]
	public void LevelThresholdsAtOneSixAndSeven ()
	{
		// With no UnLockedLevel key only level 1 counts as unlocked, so level 2's button is
		// disabled.
		Scene s = Play("Levels");
		Assert.False(Get<Button>(s, "Level2").enabled);
		Shown(s, true, "Level1/Image1");
		Shown(s, false, "Star1", "Level2/Image1");
		// At 6 unlocked, stars 1 to 5 show and star 6 does not; at 7, star 6 appears with its fill
		// taken from the star6 key.
		PlayerPrefs.SetInt("UnLockedLevel", 6);
		s = Play("Levels");
		Shown(s, true, "Star5", "Level6/Image1");
		Shown(s, false, "Star6");
		PlayerPrefs.SetInt("UnLockedLevel", 7);
		PlayerPrefs.SetFloat("star6", 0.75f);
		s = Play("Levels");
		Assert.True(Get<Button>(s, "Level6").enabled);
		Shown(s, true, "Star5", "Star6", "Star6bg");
		Assert.Equal(0.75f, Get<Image>(s, "Star6").fillAmount);
		// No Image1 under levels 1 to 6 stays active once level 7 is unlocked.
		Assert.DoesNotContain(Enumerable.Range(1, 6), i => s.Find("Level" + i + "/Image1").activeSelf);
	}

	[Fact]
	public void VolumeBarsStayWithinZeroAndOne ()
	{
		// Two music steps give 1/3, so a step is 1/6; seven sound steps would give 7/6 and must
		// clamp at 1.
		Scene s = Play("MainMenu", Times(7, "soundIncrease:soundBar").Concat(Times(2, "MusicIncrease:musicBar")).ToArray());
		Assert.Equal(1f, PlayerPrefs.GetFloat("sound"));
		Assert.Equal(1f / 3, PlayerPrefs.GetFloat("music"));
		// Fifteen steps down must clamp both bars at 0, and the sound source follows.
		Run(s, Times(15, "soundDecrease:soundBar").Concat(Times(15, "MusicDecrease:musicBar")).ToArray());
		Assert.Equal(0f, PlayerPrefs.GetFloat("sound"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("music"));
		Assert.Equal(0f, Get<AudioSource>(s, "Sound1").volume);
	}

	[Fact]
	public void CanopyDownAndMission2sLoadRunOnce ()
	{
		PlayerPrefs.SetString("level", "Level5");
		// A second canopyDown and a 6 second wait still give two sounds and a single load of the
		// saved level.
		Play("Mission", "canopyDown", "canopyDown", "wait:6");
		Assert.Equal(2, AudioSource.played.Count);
		Assert.Equal(new[] { "Level5" }, Loads);
		Scene s = Play("Mission2");
		Assert.True(Ads.bannerShown);
		// Mission2 must add no further load on top of the earlier one.
		Run(s, "canopyDown", "wait:6", "Load");
		Assert.Equal(new[] { "Level5" }, Loads);
		Assert.Equal(2, s.Find("bar").transform.localScale.x);
	}

	[Fact]
	public void MapPanelCloseIsIgnoredOnceLoadingBegan ()
	{
		// Escape with the mission panel open closes it without loading.
		Scene s = Play("LevelMap", "MissionBtnClicked:Level2", "Escape");
		Shown(s, false, "MissionPanel", "mapUpperLayer");
		Assert.Empty(Loads);
		// After PlayBtnClicked has loaded Level2, Cross and Escape leave the panel open.
		Run(s, "MissionBtnClicked:Level2", "PlayBtnClicked", "CrossClicked", "Escape");
		Shown(s, true, "MissionPanel", "mapUpperLayer");
		Assert.Equal(new[] { "Level2" }, Loads);
		// Escape with no panel open loads GameStore.
		s = Play("LevelMap", "Escape");
		Assert.Equal(new[] { "GameStore" }, Loads);
	}

	[Fact]
	public void EscapeInMenuSettingsClosesThemInsteadOfQuitting ()
	{
		Scene s = Play("JetMenu", "SettingsBtn", "Escape", "wait:1.5");
		Shown(s, false, "settingPanel", "quitPanel");
		Shown(s, true, "mainPanel");
		Assert.True(Ads.bannerShown);
	}

	[Fact]
	public void MusicStopsWithNoMusicOnKey ()
	{
		Scene s = Play("JetMenu");
		Assert.True(Get<AudioSource>(s, "music").enabled);
		// Removing every key, MusicOn included, must disable music on the next frame.
		PlayerPrefs.DeleteAll();
		Run(s, "wait:0");
		Assert.False(Get<AudioSource>(s, "music").enabled);
	}

	[Fact]
	public void StationaryTouchRestartsTheSwipeCount ()
	{
		// The repeated 420 gives a stationary frame, which resets the count, so nothing is
		// printed.
		Play("Flight", "drag:400,420,420,445");
		Assert.Equal("", printed.ToString());
	}

	[Fact]
	public void DestroyedMultiRoleGetsNoMoreTouches ()
	{
		Scene s = Play("Flight");
		Object.Destroy(s.Find("MultiRole"));
		Run(s, "drag:400,420,435");
		Assert.Equal("", printed.ToString());
	}

	[Fact]
	public void RadarBlockerWithNoPlayerDoesNothing ()
	{
		Scene s = Play("Flight");
		Object.Destroy(s.Find("Player"));
		// Switching the blocker on and off without a Player must leave it hidden.
		Run(s, "on:RadarBlocker", "off:RadarBlocker");
		Shown(s, false, "RadarBlocker");
	}
}
