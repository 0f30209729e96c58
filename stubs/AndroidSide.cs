// Stand-in for the app's Android side (the Java helpers InAppBillingHelper, AppHelper, AnalyticsHelper, KumaApiHelper
// and KoreanHelper that Native reaches through AndroidJavaClass). Not rebuilt: it prints each call it gets (a call
// repeated frame after frame, once), keeps what is set and reads it back. Billing answers unpaid: requestMarket buys
// nothing and never calls back, and ads are never removed. Whether the device is online is a setting: ANDROID_ONLINE=0 in the environment, or Online.
using System;
using System.Collections.Generic;

public static class AndroidSide {
	public static bool Online = Environment.GetEnvironmentVariable("ANDROID_ONLINE") != "0";
	private static readonly string mBootTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
	private static Dictionary<string, object> mKept = new Dictionary<string, object>();
	private static string mLastLine;

	public static object Call(string className, string methodName, object[] args) {
		string helper = className.Substring(className.LastIndexOf('.') + 1);
		string line = "android: " + helper + "." + methodName + "(" + string.Join(", ", args) + ")";
		if (line != mLastLine) {
			Console.WriteLine(line);
			mLastLine = line;
		}
		if (methodName.StartsWith("set") || methodName.StartsWith("enableDisable")) {
			mKept[methodName.Substring(methodName.StartsWith("set") ? 3 : 0)] = args[0];
		}
		object kept;
		switch (methodName) {
		case "isConnected":
			return Online;
		case "getScreenLockMode":
			return mKept.TryGetValue("ScreenLockMode", out kept) ? kept : "true";
		case "isDailyPresentEnable":
			return 1;
		case "getApplicationBootTime":
			return mBootTime;
		case "isAdsRemoved":
		case "getSoundResume":
		case "hasNewBrarovikRoundTrip":
			return 0;
		default:
			return null;
		}
	}
}
