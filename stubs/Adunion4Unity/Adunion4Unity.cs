// Stand-in for the Adunion4Unity ad and payment SDK: requests are logged, nothing is shown, and
// Pay answers unpaid (it never calls back by itself).
using UnityEngine;

public class Adunion4Unity
{
	public static readonly Adunion4Unity Instance = new Adunion4Unity();

	public void ShowFullScreenAd(string placementId)
	{
		Debug.Log("[ads] full-screen ad " + placementId + " requested (not shown)");
	}

	public void ShowVideoAd(string placementId)
	{
		Debug.Log("[ads] video ad " + placementId + " requested (not shown)");
	}

	public void Pay(int itemId)
	{
		Debug.Log("[ads] pay " + itemId + " requested: unpaid");
	}
}
