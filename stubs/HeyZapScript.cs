// Stand-in for the HeyZap ad network's script: there is no ad network here, so no ad is ever served.
using UnityEngine;

public class HeyZapScript : MonoBehaviour {
	public void ShowInterstitial() => System.Console.WriteLine("ad: none served");
}
