// Stand-in for the Flurry analytics SDK's script: an event is printed, not sent.
using UnityEngine;

public class FlurryAnalyticsScript : MonoBehaviour {
	public void LogFlurryEvent(string eventName) => System.Console.WriteLine("event: " + eventName);
}
