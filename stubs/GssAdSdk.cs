// Stand-in for the GssAdSdk ad service: it shows no ads. The SDK calls the delegate back with the
// ad settings; MelrovikAds keeps the settings it is given and logs each placement asked for.
using UnityEngine;

namespace GssAdSdk {
	public abstract class GSSNetworkHandlerDelegate : MonoBehaviour {
		public abstract void NetworkCallFailure(string errorMsg);
		public abstract void NetworkCallSuccess(string data);
	}

	public static class MelrovikAds {
		public static string settings;

		public static void init(string data) { settings = data; }

		public static void getInterestitial(string placement) { Debug.Log("Interstitial asked at " + placement + ": no ad shown"); }
	}
}
