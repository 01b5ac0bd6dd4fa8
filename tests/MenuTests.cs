/*
 * Each test launches the menu, on a given platform or after earlier launches, and drives its
 * buttons by sending their messages. It then checks slide-in positions, which panels are active,
 * stored preferences, and the printed ad, analytics, URL and level-load lines.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void MenuOpens () {
		Launch ();
		// After 1.5 s the title has dropped from y 6 to 1.33; by 3.6 s the buttons have slid in
		// from x -8.
		Do ("wait 1.5");
		Assert.Equal (-1.95f, At ("Title").x, 2);
		Assert.Equal (1.33f, At ("Title").y, 2);
		Do ("wait 2.1");
		Assert.Equal (-2.94f, At ("Play").x, 2);
		Assert.Equal (-2.4f, At ("RemoveAds").x, 2);
		Assert.Equal (-2.96f, At ("Help").x, 2);
		foreach (var n in new[] { "HelpScreen", "ExitDialog", "RateUs", "RestoreBtn" })
			Assert.False (Get (n).activeSelf, n);
		Assert.Contains ("AdsHandler.LogScreenGoogleAnalytic MainMenu", Take ());
		// Start values that the first sample replaces; 120 frames of 0.03 s (3.6 s) show Play's
		// scale pulsing between 1 and about 1.25.
		float most = 1, least = 2;
		for (int i = 0; i < 120; i++) {
			Do ("wait 0.03");
			most = Math.Max (most, Get ("Play").transform.localScale.x);
			least = Math.Min (least, Get ("Play").transform.localScale.x);
		}
		Assert.InRange (most, 1.2f, 1.3f);
		Assert.Equal (1, least, 2);
	}

	[Fact]
	public void InterstitialsLoadOnLaterLaunchesUnlessAdsWereRemoved () {
		Launch ();
		Assert.DoesNotContain ("Interstitial", Take ());
		// The second launch loads AdMob and then LeadBolt, in that order; the first loads neither,
		// and no launch does once the remove-ads flag is stored.
		Launch ();
		Assert.Contains ("AdsHandler.InitializeAdmobInterstitial\nAdsHandler.loadLeadBoltInterstitial", Take ());
		PlayerPrefsX.SetBool ("gts_unlock_remove_ads", true);
		Launch ();
		Assert.DoesNotContain ("Interstitial", Take ());
	}

	[Fact]
	public void RatePromptOnSeventhLaunchDisablesMenuTillRated () {
		// Launches one to six keep RateUs hidden and the seventh shows it; while it shows,
		// RaceBtnUp leaves Transparent at -10, and rating hides it, opens the store page and
		// stores RatingDate.
		for (int i = 1; i < 7; i++) {
			Launch ();
			Assert.False (Get ("RateUs").activeSelf);
		}
		Launch ();
		Assert.True (Get ("RateUs").activeSelf);
		Do ("send RaceBtnUp", "wait 1");
		Assert.Equal (-10, At ("Transparent").x);
		Do ("send RateUsBtn", "send RaceBtnUp", "wait 1");
		Assert.False (Get ("RateUs").activeSelf);
		Assert.Equal (0, At ("Transparent").x, 2);
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=YOUR_APP_ID", Take ());
		Assert.NotEqual ("", PlayerPrefs.GetString ("RatingDate"));
	}

	[Fact]
	public void SendEmailOpensEscapedFeedbackMail () {
		// With rating_dialog preset to 13, RateUs stays hidden, and the mail URL ends at body=
		// with nothing after it.
		PlayerPrefs.SetInt ("rating_dialog", 13);
		Launch ();
		Do ("send SendEmail", "send HelpBtnUp");
		Assert.False (Get ("RateUs").activeSelf);
		Assert.True (Get ("HelpScreen").activeSelf);
		Assert.Contains ("OpenURL mailto:feedback@studio.example?subject=Feeback&body=\n", Take ());
	}

	[Fact]
	public void ModeOneLoadsLevelOne () {
		Launch ();
		Do ("send RaceBtnUp", "wait 2");
		Assert.Equal (0, At ("Transparent").x, 2);
		Assert.Equal (0, At ("ModeSelect").x, 2);
		// Mode 1 slides ModeSelect out to x 10 and shows Chartboost; level 1 is not loaded at 0.6
		// s but is by 0.8 s, and unlike mode 2 no RaceButtonUp event is logged.
		Do ("send SelectMode 1", "wait 0.6");
		Assert.Equal (1, GameManager.Instance.selectedMode);
		Assert.Equal (10, At ("ModeSelect").x, 2);
		var shown = Take ();
		Assert.Contains ("AdsHandler.ShowChartboost", shown);
		Assert.DoesNotContain ("Level 1", shown);
		Do ("wait 0.2");
		shown = Take ();
		Assert.Contains ("Level 1 loaded", shown);
		Assert.DoesNotContain ("RaceButtonUp", shown);
	}

	[Fact]
	public void OtherModeLoadsLevelTwo () {
		Launch ();
		Do ("send RaceBtnUp", "wait 2", "send SelectMode 2", "wait 0.8");
		Assert.Equal (2, GameManager.Instance.selectedMode);
		var shown = Take ();
		Assert.Contains ("Level 2 loaded", shown);
		Assert.Contains ("AdsHandler.LogEventGoogleAnalytic RaceButtonUp", shown);
	}

	[Fact]
	public void HiddenModeScreenStaysHidden () {
		Launch ();
		// Hiding the mode screen slides both panels back to their start positions, after which
		// RaceBtnUp works again.
		Do ("send RaceBtnUp", "wait 2", "send HideModeScreen", "wait 3");
		Assert.Equal (-8, At ("ModeSelect").x, 2);
		Assert.Equal (-10, At ("Transparent").x, 2);
		Do ("send RaceBtnUp", "wait 1");
		Assert.Equal (0, At ("Transparent").x, 2);
	}

	[Fact]
	public void HelpShowsAndHides () {
		Launch ();
		Do ("send HelpBtnUp");
		Assert.True (Get ("HelpScreen").activeSelf);
		Assert.Contains ("AdsHandler.LogEventGoogleAnalytic HelpButtonUp", Take ());
		Do ("send HideHelpScreen");
		Assert.False (Get ("HelpScreen").activeSelf);
		Do ("send RaceBtnUp", "wait 1");
		Assert.Equal (0, At ("Transparent").x, 2);
	}

	[Fact]
	public void EscapeOnAndroidOpensExitDialog () {
		Launch (RuntimePlatform.Android);
		// A key lasts one frame, so wait 0.03 gives the menu exactly one frame to see Escape;
		// while the exit dialog is open, RemoveAdsUp opens nothing.
		Do ("key Escape", "wait 0.03", "send RemoveAdsUp");
		Assert.True (Get ("ExitDialog").activeSelf);
		Assert.DoesNotContain ("LoadPlumMoreFun", Take ());
		Do ("send NoButtonUp", "send RemoveAdsUp");
		Assert.False (Get ("ExitDialog").activeSelf);
		Assert.Contains ("LoadPlumMoreFun", Take ());
		Do ("send YesButtonUp");
		Assert.True (Engine.quit);
		Assert.Contains ("Quit", Take ());
	}

	[Fact]
	public void HideUpdateScreenSlidesItOut () {
		Launch ();
		Do ("send HideUpdateScreen", "wait 0.6");
		Assert.Equal (-8, At ("NewUpdate").x, 2);
	}

	[Fact]
	public void RemoveAdsButtonOpensMoreGames () {
		Launch ();
		Do ("send RemoveAdsUp");
		Assert.Contains ("AdsHandler.LoadPlumMoreFun", Take ());
	}

	[Fact]
	public void OwnedOrBoughtRemoveAdsRemovesAds () {
		Launch ();
		// One frame lets the inventory answer arrive, since queryInventory queues it for the next
		// frame; nothing is owned yet, so there are 0 purchases.
		Do ("wait 0.03");
		Assert.Contains ("total purchases: 0", Take ());
		Assert.False (PlayerPrefsX.GetBool ("gts_unlock_remove_ads"));
		GoogleIAB.testPurchase ("gts_unlock_remove_ads");
		Assert.True (PlayerPrefsX.GetBool ("gts_unlock_remove_ads"));
		Assert.Contains ("AdsHandler.hideAdMob", Take ());
		// With preferences wiped, the next launch sets the flag again from the owned purchase,
		// which the stub's static list keeps across launches.
		PlayerPrefs.DeleteAll ();
		Launch ();
		Do ("wait 0.03");
		Assert.True (PlayerPrefsX.GetBool ("gts_unlock_remove_ads"));
		Assert.Contains ("AdsHandler.hideAdMob", Take ());
		Application.LoadLevel (1);
		Do ("wait 0.03");
		GoogleIAB.testPurchase ("gts_unlock_remove_ads");
		Assert.DoesNotContain ("Purchsed", Take ());
	}
}
