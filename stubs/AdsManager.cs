// Stand-in for the ad service: no ad is ever shown; it prints that one was asked for.
public class AdsManager
{
	public static AdsManager ins = new AdsManager();
	public void ShowInterstitialAd() { System.Console.WriteLine("ad: interstitial asked for, none shown"); }
}
