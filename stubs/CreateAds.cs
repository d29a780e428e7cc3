// Stand-in for the ad service: says that an interstitial ad is shown.
public static class CreateAds
{
    public static void DisplayInterstitial() { System.Console.WriteLine("interstitial ad shown"); }
}
