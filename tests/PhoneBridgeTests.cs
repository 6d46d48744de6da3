/*
 * Plays the phone's side of the bridge. Send posts a message to a named game object and runs one
 * frame so its handler has run. The test then reads the calls the game made out through
 * AndroidJavaObject.Calls, along with the game's static flags and its log. Calls is cleared before
 * a step so only that step's calls are compared, in order.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The phone's side calling ZenvirixCMS and ZenvirixAndroidInApps by message, and the game's
/// calls out to it.
/// </summary>
public class PhoneBridgeTests
{
	/// <summary>
	/// Receiver of the store messages; the CMS object is Send's default receiver.
	/// </summary>
	const string Shop = "ZenvirixAndroidInApps";

	static void Send(Engine engine, string method, string value, string to = "ZenvirixCMS")
	{
		// SendMessageNextFrame delivers on the next frame, so RunFrames(1) must come before any
		// check.
		engine.SendMessageNextFrame(to, method, value);
		engine.RunFrames(1);
	}

	[Fact]
	public void BannerAndStatusMessagesShowAndHideTheAdsAndTheServerValueIsAskedWithTheButtonsIds()
	{
		Engine engine = Play.FirstStart();
		// Cleared after start-up so the list holds only what these messages cause.
		AndroidJavaObject.Calls.Clear();

		Send(engine, "OnBannerAvailability", "Unavailable#1");
		Send(engine, "OnBannerAvailability", "Available#1");
		// Availability sends ShowBanner(1); HideBanner goes out only after OnBannerShown marked
		// the banner shown, so the first Unavailable sends nothing.
		Send(engine, "OnBannerShown", "1");
		Send(engine, "OnBannerAvailability", "Unavailable#1");
		Send(engine, "BannerStatus", "Ready");
		Send(engine, "StickeeStatus", "NotReady#7");
		Send(engine, "StickeeStatus", "Ready#7");
		Send(engine, "ADstatus", "Ready#2");
		// The value message holds value, option id and field id split by '#'; the second one
		// differs only in the field id and is logged with a different line.
		Send(engine, "ReturnedValueFromServer", "42#10#83");
		Send(engine, "ReturnedValueFromServer", "42#10#84");
		Send(engine, "CurrentTime", "2024-05-01 10:00");
		Send(engine, "OnCMSReady", "false");
		ZenvirixCMS cms = ZenvirixCMS.Instance;
		// The first ask, made before the ids are set, adds no call; only the ask after
		// SetOptionIDByButton and SetFieldIDByButton goes out.
		cms.GetValueFromServerByButton();
		cms.SetOptionIDByButton(10);
		cms.SetFieldIDByButton(83);
		cms.GetValueFromServerByButton();

		// A banner is hidden only once it was shown; the ids set by the buttons go out with the ask.
		Assert.Equal(new[] { "ShowBanner(1)", "HideBanner()", "ShowStickeeAds(7)", "getValueFromServer(10,83)" }, AndroidJavaObject.Calls);
		Assert.False(ZenvirixCMS.bannerVisible);
		Assert.True(ZenvirixCMS.bannerReady);
		foreach (string line in new[] { "Reklama sa ID: 2 je spremna", "Procitana vrednost sa servera je: 42 , za optionID: 10 , za fieldID: 83", "GRESKA. Lose prosledjena field_ID f-ji ReturnedValueFromServer iz Native dela", "Trenutno vreme na serveru je: 2024-05-01 10:00", "Doslo je do greske, CMS jos uvek nije inicijalizovan!", "Error Contacting Android!" })
		{
			Assert.Contains(line, engine.log);
		}
		Assert.Empty(engine.Errors());
	}

	[Fact]
	public void TheExitAdMissingShowsThePromotionWhileAdsAreOnAndSavesAndQuitsOnceAProductTurnedThemOff()
	{
		Engine engine = Play.FirstStart();
		// Exit ad 2 not being ready changes nothing; id 3 is the exit interstitial, and while ads
		// are on it opens the promotion pop-up instead of quitting.
		Send(engine, "InterstitialStatus", "NotReady#2");
		Assert.False(ZenvirixCMS.Instance.exitIntertitialShown);
		Send(engine, "InterstitialStatus", "NotReady#3");
		Assert.True(ZenvirixCMS.Instance.exitIntertitialShown && !engine.quit);
		Assert.Contains(Play.Show("Canvas/MenuHolder/PopUpInterstitial"), l => l.EndsWith("ButtonClose: (button)"));

		// The store loads: the remove-ads button now goes to the phone's side.
		Send(engine, "OnInAppLoad", "1#0", Shop);
		AndroidJavaObject.Calls.Clear();
		engine.Click("Canvas/MenuHolder/MainMenu/ButtonRemoveAds");
		Assert.Equal(new[] { "BuyInApp(remove_ads)" }, AndroidJavaObject.Calls);

		// Prices come in, then the product is reported bought: ads go off, the price is kept.
		Send(engine, "PriceForAllInApps", "other#$0.99#true!remove_ads#$2.49#false", Shop);
		Assert.False(ZenvirixAndroidInApps.STATUS_REMOVEADS);
		AndroidJavaObject.Calls.Clear();
		Send(engine, "PriceForAllInApps", "remove_ads#$2.99#true", Shop);
		Assert.True(ZenvirixAndroidInApps.STATUS_REMOVEADS);
		Assert.Equal("$2.99", ZenvirixAndroidInApps.PRICE_REMOVEADS);
		// Turning ads off calls RemoveAds and then HideBanner, in that order.
		Assert.Equal(new[] { "RemoveAds()", "HideBanner()" }, AndroidJavaObject.Calls);
		Assert.Contains(Play.Show("Canvas/MenuHolder/MainMenu"), l => l.Contains("ButtonRemoveAds: (button, disabled)"));

		// Now the exit ad's absence saves what is not saved yet and quits.
		PlayerPrefs.SetString("probe", "1");
		Send(engine, "InterstitialStatus", "NotReady#3");
		Assert.True(engine.quit);
		Assert.Empty(engine.Errors());

		engine = Play.Restart();
		Assert.True(PlayerPrefs.HasKey("probe"));
		Assert.True(ZenvirixAndroidInApps.STATUS_REMOVEADS);
		PlayerPrefs.DeleteKey("probe");
		// OnExitInterstitialShown quits as well; the probe deleted just before is still gone after
		// the restart, so that deletion was saved too.
		Send(engine, "OnExitInterstitialShown", "");
		Assert.True(engine.quit);
		Play.Restart();
		Assert.False(PlayerPrefs.HasKey("probe"));
	}

	[Fact]
	public void TheStartAdsCallbacksEndTheSplashWaitAndHideTheFakeLoading()
	{
		Engine engine = null;
		// Both callbacks are tried, each on a new data folder and a new start.
		foreach (string callback in new[] { "HandleOnAdFailedToLoad", "HandleOnAdLoaded" })
		{
			Play.NewDataFolder();
			Engine.output = s => { };
			engine = Scenes.Start();
			engine.RunFrames(1);
			Assert.Equal("Splash", engine.SceneName);
			// The callback carries the start interstitial id, 6.
			Send(engine, callback, "6");
			// The splash plays its 2 s at once instead of after the 4 s wait.
			engine.RunSeconds(2.2f);
			Assert.Equal("LoadingTransition", engine.SceneName);
		}
		Assert.Equal(new[] { "StartInterstitialBeforeSplashFinished()" }, AndroidJavaObject.Calls);
		Assert.Equal(6, ZenvirixCMS.START_INTERSTITIAL_ID);

		Send(engine, "SetStartInterstitialAvailability", "7");
		// Availability 7 sets the id; 0 leaves the id at 7 and marks it not ready.
		Send(engine, "SetStartInterstitialAvailability", "0");
		Assert.Equal(7, ZenvirixCMS.START_INTERSTITIAL);
		Assert.False(ZenvirixCMS.startInterstitialReady);
		Send(engine, "OnStartInterstitialShown", "");
		Assert.True(ZenvirixCMS.startInterstitialVisible);
		Send(engine, "OnStartInterstitialClosed", "");
		Assert.False(ZenvirixCMS.startInterstitialVisible);

		// The fake loading, on since the splash, covers a pause until the phone's side hides it.
		AndroidJavaObject.Calls.Clear();
		engine.Pause(true);
		// While paused, the loading cover shows its text until the phone's side sends the hide
		// callback.
		Assert.Contains(Play.Show("FakeLoading"), l => l.EndsWith("\"Loading...\""));
		Send(engine, "HideFakeLoadingCallback", "");
		Assert.Empty(Play.Show("FakeLoading"));
		Assert.Equal(new[] { "CMSLoadingStarted()", "CMSLoadingHidden()" }, AndroidJavaObject.Calls);
		Assert.Empty(engine.Errors());
	}

	[Fact]
	public void AndroidExtensionCallMethodReachesThePhoneInItsFourForms()
	{
		Play.FirstStart();
		AndroidJavaObject.Calls.Clear();

		// The four forms are no argument, a string, an int and a boxed bool; each is recorded with
		// its argument's text.
		Assert.True(AndroidExtension.CallMethod("Vibrate"));
		Assert.True(AndroidExtension.CallMethod("Share", "hello"));
		Assert.True(AndroidExtension.CallMethod("SetVolume", 3));
		Assert.True(AndroidExtension.CallMethod("SetFlag", (object)true));
		Assert.Equal(new[] { "Vibrate()", "Share(hello)", "SetVolume(3)", "SetFlag(True)" }, AndroidJavaObject.Calls);
	}
}
