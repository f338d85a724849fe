// Stand-in for the Heyzap ad SDK, with no ad network: it keeps the consent and logs each ad it is asked to show.
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static bool consent;

		public static void SetGdprConsent(bool isGdprConsentGiven)
		{
			consent = isGdprConsentGiven;
			Debug.Log("Heyzap: GDPR consent " + consent);
		}
	}

	public static class HZInterstitialAd
	{
		public static bool IsAvailable() => true;
		public static void Show() => Debug.Log("Heyzap: interstitial ad shown");
	}

	public static class HZIncentivizedAd
	{
		public static bool IsAvailable() => true;
		public static void Show() => Debug.Log("Heyzap: incentivized ad shown");
	}
}
