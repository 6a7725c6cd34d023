using UnityEngine;

/// <summary>
/// Static holder of the match settings, the run flags and the platform hooks (ads, promo screens,
/// the Android activity). The activity exists only on Android; elsewhere every call that needs it
/// does nothing and every question answers as the unpaid, ad-less game would.
/// </summary>
public static class GameController
{
	public const string AD_FREE_NAME = "adFree";

	//-----------------------mode and match settings------------------------
	public static GameMode gameMode = GameMode.QUICK_GAME;
	public static float totalMatchMinute;
	public static TeamName userOpponetTeam;
	/// <summary>
	/// Scene index that the loading scene loads next (set by UIController.fadeToNextScene).
	/// </summary>
	public static int nextLevel;
	/// <summary>
	/// Quick games skip the toss; the user kicks off as the offense.
	/// </summary>
	public static bool isQuickGameUserOffensiveFirst = true;

	//-----------------------flags------------------------
	public static bool isDebugLog = false;
	public static bool isDemo = false;
	/// <summary>
	/// Set by Stadium once the match creates its own players; players placed in a scene before
	/// that take their origin pose in Start.
	/// </summary>
	public static bool isCreatePlayers = false;
	public static bool isSampleProfiler = false;
	public static bool debug_isOnlyOneMode = false;
	public static bool debug_isDirectGameOver = false;
	public static bool debug_isRunMode = false;

	//-----------------------fake loading and promo screens------------------------
	/// <summary>
	/// Seconds the fake loading screen stays up after launch before the first screen takes input;
	/// a plain value of a few seconds.
	/// </summary>
	public static float lanuchWaitTime = 3.0f;
	public static bool hasWaitFakeLoadingOver = false;
	/// <summary>
	/// The fake loading screen is up from launch until the first screen removes it.
	/// </summary>
	public static bool isShowingFakeLoading = true;
	public static bool hasEnterShowFullScreenSmall = false;
	private static bool fullScreenSmallShowing = false;
	public static bool isFeatureViewShowing = false;
	public static FeatureViewPosType featureViewPos = FeatureViewPosType.MIDDLE;

	//-----------------------platform------------------------
	public static AndroidJavaObject currentActivity;

	private static bool isInit;

	/// <summary>
	/// Called on every scene load; only the first call does the work.
	/// </summary>
	public static void init ()
	{
		if (isInit)
			return;
		isInit = true;

		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		}
	}

	/// <summary>
	/// A random team other than the user's.
	/// </summary>
	public static void setRandomOpponet ()
	{
		// 15 other teams: indices from the user's team upwards move up by one.
		int index = Random.Range (0, 15);
		if (index >= (int)GameData.userTeam)
			index++;
		userOpponetTeam = (TeamName)index;
	}

	public static void disableFakeLoading ()
	{
		isShowingFakeLoading = false;
	}

	public static void disableFeatureScreen ()
	{
		hideFeatureView ();
	}

	public static void showFullScreenSmall ()
	{
		fullScreenSmallShowing = true;
	}

	public static void hideFullScreenSmall ()
	{
		fullScreenSmallShowing = false;
	}

	public static bool isFullScreenSmallShowing ()
	{
		return fullScreenSmallShowing;
	}

	public static void showFeatureView (FeatureViewPosType posType)
	{
		featureViewPos = posType;
		isFeatureViewShowing = true;
	}

	public static void hideFeatureView ()
	{
		isFeatureViewShowing = false;
	}

	//-----------------------coins and fans------------------------
	public static int readCoins ()
	{
		return PreviewLabs.PlayerPrefs.GetInt (GameData.COINS_NAME, GameData.COINS_DEFAULT_VALUE);
	}

	public static void saveCoins (int coins)
	{
		PreviewLabs.PlayerPrefs.SetInt (GameData.COINS_NAME, coins);
	}

	public static int readFans ()
	{
		return PreviewLabs.PlayerPrefs.GetInt (GameData.FANS_NAME, GameData.FANS_DEFAULT_VALUE);
	}

	public static void saveFans (int fans)
	{
		PreviewLabs.PlayerPrefs.SetInt (GameData.FANS_NAME, fans);
	}

	//-----------------------ad free------------------------
	/// <summary>
	/// Flushed at once: BillingManager sets it after its own save.
	/// </summary>
	public static void setAdFree ()
	{
		PreviewLabs.PlayerPrefs.SetInt (AD_FREE_NAME, 1);
		PreviewLabs.PlayerPrefs.Flush ();
	}

	public static bool getAdFree ()
	{
		return PreviewLabs.PlayerPrefs.GetInt (AD_FREE_NAME, 0) == 1;
	}

	//-----------------------Android activity------------------------
	public static void quitGame ()
	{
		Application.Quit ();
	}

	public static void showMoreGames ()
	{
		if (currentActivity != null) {
			currentActivity.Call ("showMoreGames");
		}
	}

	public static void rating ()
	{
		if (currentActivity != null) {
			currentActivity.Call ("rating");
		}
	}

	public static void PlayUnityAds ()
	{
		if (currentActivity != null) {
			currentActivity.Call ("PlayUnityAds");
		}
	}

	public static bool IsUnityAdsReady ()
	{
		if (currentActivity != null) {
			return currentActivity.Call<bool> ("IsUnityAdsReady");
		}
		return false;
	}

	public static bool CanShowAdsVersion ()
	{
		if (currentActivity != null) {
			return currentActivity.Call<bool> ("CanShowAdsVersion");
		}
		return false;
	}
}
