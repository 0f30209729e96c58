/*
 * Bridges the game to static methods on Android Java helper classes, whose names are the bundle
 * identifier plus a suffix such as AppHelper or KumaApiHelper. Most methods return at once when
 * Property.release is false, giving fixed defaults (true, 0, -1, false or DateTime.MinValue) so
 * non-release builds run without the Java side. The Track helpers build a path and go through
 * TrackPageView. GetApplicationBootTime sets the shared isNativeTimeReceived flag, which
 * IsNativeTimeReceived reports.
 */
using UnityEngine;

public static class Native {
	/// <summary>
	/// Only GetApplicationBootTime sets this; it stays false until that method runs.
	/// </summary>
	private static bool isNativeTimeReceived;
	
	public static void ShowIndicator() {
		if (!Property.release) {
			return;
		}
	}
	
	public static void HideIndicator() {
		if (!Property.release) {
			return;
		}
	}

	public static void CallItemList() {
		if (!Property.release) {
			return;
		}

		AndroidJavaClass classHelper = new AndroidJavaClass(Property.BundleIdentifier + ".InAppBillingHelper");
		
		classHelper.CallStatic("showItemList");
	}

	/// <summary>
	/// Forwards an ItemShop ITEMINDEX value to requestMarket; no purchase result is returned here.
	/// </summary>
	public static void RequestPurchase(int index) {
		if (!Property.release) {
			return;
		}
		
		Debug.Log("RequestPurchase: index: " + index);

		AndroidJavaClass classHelper = new AndroidJavaClass(Property.BundleIdentifier + ".InAppBillingHelper");
		
		classHelper.CallStatic("requestMarket", index);
	}

	/// <summary>
	/// Sends only when both Property.release and Property.analytics are true.
	/// </summary>
	public static void TrackPageView(string page) {
		if (!Property.release) {
			return;
		}

		if (!Property.analytics) {
			return;
		}
		AndroidJavaClass classHelper = new AndroidJavaClass(Property.BundleIdentifier + ".AnalyticsHelper");

		classHelper.CallStatic("trackPageView", page);
	}

	/// <summary>
	/// For example, level 5 sends the page "/L/5".
	/// </summary>
	public static void TrackLevelCount(int level) {
		TrackPageView("/L/" + level);
	}

	public static void TrackDanceCount(int dance) {
		TrackPageView ("/D/" + dance);
	}

	public static void TrackPrizeCount(int prize) {
		TrackPageView ("/P/" + prize);
	}

	public static void goReview() {
		if (!Property.release) {
			return;
		}

		AndroidJavaClass classHelper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		if (classHelper != null) {
			classHelper.CallStatic("goReview");
		}
	}

	public static void goDeveloperSite() {
		if (!Property.release) {
			return;
		}
		
		AndroidJavaClass classHelper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		if (classHelper != null) {
			classHelper.CallStatic("goDeveloperSite");
		}
	}

	/// <summary>
	/// In release, only the exact string "true" gives true, so "True" gives false.
	/// </summary>
	public static bool getScreenLockMode() {
		if (!Property.release) {
			return true;
		}
		bool flag = true;
		AndroidJavaClass classHelper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		if (classHelper != null) {
			string flagStr = classHelper.CallStatic<string>("getScreenLockMode");
			flag = flagStr.Equals("true");
		}
		return flag;
	}

	public static void setScreenLockMode(bool flag) {
		if (!Property.release) {
			return;
		}
		AndroidJavaClass classHelper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		if (classHelper != null) {
			// Sends the flag as the string "true" or "false", matching the string comparison in
			// getScreenLockMode.
			classHelper.CallStatic("setScreenLockMode", flag == false ? "false" : "true");
		}
	}

	public static int getSoundResume() {
		if (!Property.release) {
			return 0;
		}

		AndroidJavaClass classHelper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		if (classHelper != null) {
			return classHelper.CallStatic<int>("getSoundResume");
		}
		return 0;
	}

	/// <summary>
	/// The Java side answers with an int where 1 means removed; non-release builds always report
	/// removed.
	/// </summary>
	public static bool IsAdsRemoved() {
		if (!Property.release) {
			return true;
		}

		AndroidJavaClass classHelper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		if (classHelper != null) {
			return classHelper.CallStatic<int>("isAdsRemoved") == 1;
		}
		return false;
	}

	public static void SetShopMenuButton(bool flag) {
		if (!Property.release) {
			return;
		}

		AndroidJavaClass classHelper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		classHelper.CallStatic("setShopMode", flag);
	}

	/// <summary>
	/// 1 from the Java side means enabled; any other value gives false.
	/// </summary>
	public static bool IsDailyPresentEnable() {
		if (!Property.release) {
			return true;
		}
		AndroidJavaClass classHelper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		int dailyPresent = classHelper.CallStatic<int>("isDailyPresentEnable");
		return dailyPresent == 1;
	}

	public static bool IsNativeTimeReceived() {
		return isNativeTimeReceived;
	}

	/// <summary>
	/// Non-release builds set the flag to true and return MinValue. In release the flag is reset to
	/// false and set to true only when the string parses, so null, empty or unparseable text
	/// returns MinValue with the flag false. Callers use IsNativeTimeReceived to tell a real time
	/// apart from that fallback.
	/// </summary>
	public static System.DateTime GetApplicationBootTime() {
		if (!Property.release) {
			isNativeTimeReceived = true;
			return System.DateTime.MinValue;
		}

		AndroidJavaClass classHelper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		string time = classHelper.CallStatic<string>("getApplicationBootTime");

		isNativeTimeReceived = false;
		if (time != null && !time.Equals(string.Empty)) {
			try {
				// DateTime.Parse uses the current culture to read the string.
				System.DateTime dateTime = System.DateTime.Parse(time);
				isNativeTimeReceived = true;
				return dateTime;
			} catch (System.Exception) {
				return System.DateTime.MinValue;
			}
		} else {
			return System.DateTime.MinValue;
		}
	}
	
	public static bool isIphone4s() {
		if (!Property.release) {
			return false;
		}
		return false;
	}
	
	public static void applicationQuit() {

		if (!Property.release) {
			return;
		}

		// Only BundleIndex 2 reaches the Java helper; every other bundle returns here.
		if (Property.BundleIndex != 2) {
			return; // KOREAN ONLY
		}

		AndroidJavaClass classHelper = new AndroidJavaClass(Property.BundleIdentifier + ".KoreanHelper");
		classHelper.CallStatic("quit");
	}
	
	public static void agecheck() {
		if (!Property.release) {
			return;
		}

		if (Property.BundleIndex != 2) {
			return; // KOREAN ONLY
		}
		AndroidJavaClass classHelper = new AndroidJavaClass(Property.BundleIdentifier + ".KoreanHelper");
		classHelper.CallStatic("agecheck");
	}

	/// <summary>
	/// Returns -1 in non-release builds; otherwise it returns whatever int the Java side gives.
	/// </summary>
	public static int hasNewBrarovikRoundTrip() {
		if (!Property.release) {
			return -1;
		}
		AndroidJavaClass classHelper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		if (classHelper != null) {
			return classHelper.CallStatic<int>("hasNewBrarovikRoundTrip");
		}
		return -1;
	}

	public static void enableDisableAds(bool enableDisable) {
		if (!Property.release) {
			return;
		}

		AndroidJavaClass classHelper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		// Skipped once GameData reports ads removed; the temporary variant below has no such
		// check.
		if (classHelper != null && !GameData.IsAdsRemoved()) {
			classHelper.CallStatic("enableDisableAds", enableDisable);
		}
	}

	public static void enableDisableAdsTemporary(bool enableDisable) {
		if (!Property.release) {
			return;
		}

		AndroidJavaClass classHelper = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
		if (classHelper != null) {
			classHelper.CallStatic("enableDisableAdsTemporary", enableDisable);
		}
	}

	public static bool IsConnectedNetwork() {
		if (!Property.release) {
			return true;
		}

		// Uses KumaApiHelper rather than AppHelper, as ShowMessage also does.
		AndroidJavaClass classHelper = new AndroidJavaClass(Property.BundleIdentifier + ".KumaApiHelper");
		if (classHelper != null) {
			return classHelper.CallStatic<bool>("isConnected");
		}
		return false;
	}

	public static void ShowMessage(string title, string message, string positiveButtonCaption) {
		if (!Property.release) {
			return;
		}

		AndroidJavaClass classHelper = new AndroidJavaClass(Property.BundleIdentifier + ".KumaApiHelper");
		classHelper.CallStatic("ShowMessage", title, message, positiveButtonCaption); 
	}
}
