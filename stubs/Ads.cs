// Stand-in of the ad service, not the service: a full-screen ad is only logged.
using UnityEngine;

public static class Ads
{
	public	static void FullScreen () {
		Debug.Log("full-screen ad");
	}
}
