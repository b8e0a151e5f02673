// Stand-ins for the phone services: the ad networks, the offer wall and the Android bridge. Each call only prints what was asked; none pays.
using System;

public class Ads
{
	public static Ads ads = new Ads();

	public void displayAdmob() { Console.WriteLine("Ads.displayAdmob"); }
	public void hideAdmob() { Console.WriteLine("Ads.hideAdmob"); }
	public void showAllAds() { Console.WriteLine("Ads.showAllAds"); }
}

public class TapjoyAds
{
	public static TapjoyAds tapJoyAds = new TapjoyAds();

	public void ShowOffer() { Console.WriteLine("TapjoyAds.ShowOffer"); }
}

public static class U3dCallAndroid
{
	public static void rateGame() { Console.WriteLine("U3dCallAndroid.rateGame"); }
	public static void showRateGame() { Console.WriteLine("U3dCallAndroid.showRateGame"); }
	public static void OpenDownload(string package) { Console.WriteLine("U3dCallAndroid.OpenDownload " + package); }
	public static void ShareOther() { Console.WriteLine("U3dCallAndroid.ShareOther"); }
	public static void ShowMoreGames() { Console.WriteLine("U3dCallAndroid.ShowMoreGames"); }
	public static void OpenExitDialog() { Console.WriteLine("U3dCallAndroid.OpenExitDialog"); }
	public static void ShowLeaderboardsRequested(int level, int board) { Console.WriteLine("U3dCallAndroid.ShowLeaderboardsRequested " + level + " " + board); }
	public static void ShowAchievementsRequested(int level) { Console.WriteLine("U3dCallAndroid.ShowAchievementsRequested " + level); }
}
