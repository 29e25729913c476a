/*
 * Calls the service singletons directly: the localization manager under a chosen UI culture, the
 * ad controller and the push notification wrapper. The checks read return values and the bridge
 * lines caught by CaptureOf.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

// localization, ads and push notifications, as the game calls them
public class ServicesTests : PlayTest
{
	[Fact]
	public void LocalizationTakesTheDeviceLanguageAndFallsBackToEnglish()
	{
		// zh-TW gives ZH_TW, a missing font comes back null, encode leaves "Stab" unchanged, and a
		// second call returns the same manager.
		CultureInfo.CurrentUICulture = new CultureInfo("zh-TW");
		ILocalizedResource localization = Game.GetLocalizationManager();

		Assert.Equal("ZH_TW", localization.GetLanguage());
		Assert.Equal("typewriter22", localization.getFont("typewriter22").name);
		Assert.Null(localization.getFont("missing"));
		Assert.Equal("Stab", localization.encode("Stab"));
		Assert.Same(localization, Game.GetLocalizationManager());
	}

	[Fact]
	public void AnUnknownDeviceLanguageIsEnglishWithEveryStringByIndex()
	{
		CultureInfo.CurrentUICulture = new CultureInfo("sw-KE");
		ILocalizedResource localization = Game.GetLocalizationManager();

		Assert.Equal("EN", localization.GetLanguage());
		Assert.Equal("Bored to Death", localization.GetString(LocalizationManager.TTL_ACH_BORED));
		Assert.Equal("Toothpick unlocked!", localization.GetString(LocalizationManager.DESC_UNLOCKTOOTHPICK));
		// Indexes 0 to 69 all resolve; 70 is past the end and returns the not-found marker.
		for (int idx = 0; idx < 70; idx++)
		{
			Assert.NotEqual("!string-not-found", localization.GetString(idx));
		}
		Assert.Equal("!string-not-found", localization.GetString(70));
	}

	[Fact]
	public void AdsReadTheirKeysAndShowHideAndMoveThroughTheBridge()
	{
		AdLayoutManager ads = null;
		// Creating the ad manager calls the bridge's init with the two keys. TOP maps to position
		// 48, while the main menu asks for 81.
		string output = CaptureOf(() => ads = AdController.GetInstance().GetAdManager());

		Assert.Equal(string.Empty, AdController.s_flurryKey);
		Assert.Equal(string.Empty, AdController.s_fbKey);
		Assert.Contains("Android: com.unity3d.player.UnityPlayer.currentActivity.initStuff(, )", output);
		output = CaptureOf(() =>
		{
			ads.DisplayAds();
			ads.ChangeAdsPos(AdLayoutManager.TOP);
			ads.UndisplayAds();
		});
		Assert.Contains("currentActivity.displayAds()", output);
		Assert.Contains("currentActivity.changeAdsPos(48)", output);
		Assert.Contains("currentActivity.undisplayAds()", output);

		// After both scene loads, the AdManager and EtceteraAndroidManager objects exist.
		Play("load MainMenu", "load Achievements");
		Assert.NotNull(GameObject.Find("AdManager"));
		Assert.NotNull(GameObject.Find("EtceteraAndroidManager").GetComponent<EtceteraAndroidManager>());
	}

	[Fact]
	public void PushNotificationsRequestAndSetTheDebugLevelThroughTheBridge()
	{
		string output = CaptureOf(() =>
		{
			// requestPush passes the device id and the given tag to the bridge, and the debug
			// level is passed through unchanged.
			notification.GetInstance().requestPush("fvkz");
			notification.GetInstance().setDebugLevel(3);
		});

		Assert.Contains("requestPush Called", output);
		Assert.Contains("Android: new com.teldetra.tools.notifications.PushNotification(com.unity3d.player.UnityPlayer.currentActivity)", output);
		Assert.Contains("PushNotification.requestPush(" + SystemInfo.deviceUniqueIdentifier + ", fvkz, )", output);
		Assert.Contains("PushNotification.setDebugLevel(3)", output);
	}
}
