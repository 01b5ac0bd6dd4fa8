// Stand-in for the game's door to the ad (AdMob, LeadBolt, Chartboost, more games) and Google
// Analytics services, which are not rebuilt here: each call prints one line with its argument.
using System;
using System.Runtime.CompilerServices;

public class AdsHandler {
	public static AdsHandler Instance = new AdsHandler ();

	public void InitializeAdmobInterstitial () {
		Say ();
	}

	public void loadLeadBoltInterstitial () {
		Say ();
	}

	public void LogScreenGoogleAnalytic (string screen) {
		Say (screen);
	}

	public void LogEventGoogleAnalytic (string name) {
		Say (name);
	}

	public void ShowChartboost () {
		Say ();
	}

	public void LoadPlumMoreFun () {
		Say ();
	}

	public void hideAdMob () {
		Say ();
	}

	static void Say (string arg = "", [CallerMemberName] string call = "") {
		Console.WriteLine (("AdsHandler." + call + " " + arg).Trim ());
	}
}
