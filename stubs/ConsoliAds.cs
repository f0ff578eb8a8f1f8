// Stand-in for the ConsoliAds ad service, not the service itself: it shows no ad and says what was asked.
using System;

public class ConsoliAds
{
	public static ConsoliAds Instance { get; } = new ConsoliAds();

	public void initialize(bool userConsent) => Console.WriteLine($"ConsoliAds: initialize({userConsent})");
	public void ShowInterstitial(int sceneIndex) => Console.WriteLine($"ConsoliAds: interstitial {sceneIndex} asked, none shown");
}
