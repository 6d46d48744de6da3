/*
 * Drives the game's main menu through the test engine and checks what it shows and what it calls
 * out to. Each test starts a run through Play. FirstStart uses an empty saved-data folder.
 * Returning saves the given PlayerPrefs values first and then starts again. The tests reach
 * objects by path with Play.Find and tap them with Play.Click, which runs one frame after the tap.
 * Time moves only through RunFrames and RunSeconds, so timers, animations and pop-ups are checked
 * after a set amount of it. Calls to the phone's side are read back from AndroidJavaObject.Calls,
 * and link opens are read from engine.log.
 */
using System;
using System.IO;
using System.Linq;
using ArabicSupport;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu: the chapter list and its time locks, language, options, remove ads, the back
/// key, the promotion and the fake loading.
/// </summary>
public class MainMenuTests
{
	/// <summary>
	/// Root of every menu path below; the other constants are joined onto it by plain
	/// concatenation, so each keeps its slashes as written.
	/// </summary>
	const string Menu = "Canvas/MenuHolder/";
	/// <summary>
	/// Parent of the chapter buttons; tests append "/#n" to pick its n-th child, and while ads are
	/// on, child 1 is the ad entry rather than a chapter.
	/// </summary>
	const string Holder = Menu + "MainMenu/ChapterSelection/Holder";
	const string Message = Menu + "PopUpMessage/AnimationHolder/Body/ContentHolder/TextBG/TextMessage";
	const string Picture = Menu + "PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture";
	/// <summary>
	/// Offer wall entries are reached by appending an index to "App", as in OfferWallApp + "1".
	/// </summary>
	const string OfferWallApp = Menu + "PopUpCrossPromotionOfferWall/AnimationHolder/Body/ContentHolder/ContentBg/ScrollView/App";

	/// <summary>
	/// The test data laid out like the promotion server, as a file:// address.
	/// </summary>
	static string PromoData()
	{
		// Walks up from the test binaries' folder until one holds tests/data/promo, so the data is
		// found from any build output depth; with no such ancestor, GetDirectoryName reaches null
		// at the root and Path.Combine throws.
		string dir = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "tests/data/promo"))) dir = Path.GetDirectoryName(dir);
		return new Uri(Path.Combine(dir, "tests/data/promo")).AbsoluteUri;
	}

	/// <summary>
	/// Sets PROMO_BASE only while start runs, so the value is there during the game's start-up and
	/// absent for any later start that does not ask for it.
	/// </summary>
	static Engine WithPromo(string promoBase, Func<Engine> start)
	{
		Environment.SetEnvironmentVariable("PROMO_BASE", promoBase);
		try
		{
			return start();
		}
		finally
		{
			// Cleared in finally so a failing start does not leave the variable set; tests run one
			// at a time (Play's assembly attribute turns parallel runs off), which makes a
			// process-wide variable usable here.
			Environment.SetEnvironmentVariable("PROMO_BASE", null);
		}
	}

	static Text TextAt(string path)
	{
		// A missing object makes this throw instead of returning null, failing the test at that
		// line.
		return Play.Find(path).GetComponent<Text>();
	}

	static bool IsOpen(string path)
	{
		GameObject go = Play.Find(path);
		// An absent object counts as closed; otherwise the Menu component's IsOpen flag decides.
		return go != null && go.GetComponent<Menu>().IsOpen;
	}

	static void Escape(Engine engine)
	{
		engine.PressKey(KeyCode.Escape);
		// Two frames run after the press so the key's effect is in place before the next check.
		engine.RunFrames(2);
	}

	static string ShownPicture()
	{
		// The texture name tells the bundled pictures from those read from the promotion data.
		return Play.Find(Picture).GetComponent<RawImage>().texture.name;
	}

	[Fact]
	public void TheChapterListShowsEachChapterInItsStateWithTheAdSecond()
	{
		// Chapter 1 saved as finished and chapter 2's wait saved as 1800 seconds left; one second
		// into the menu, 1799 s shows as 00:29:59, and the check on the prefix 00:29:5 allows a
		// few more seconds.
		Engine engine = Play.Returning(("Notify_Time_Chapter_2", "1800"), ("LastChapterFinished", "1"));
		engine.RunSeconds(1);

		Transform holder = Play.Find(Holder).transform;
		// Five children: chapters 1, 2 and 3, the end entry, and the ad placed second.
		Assert.Equal(5, holder.childCount);
		// The second child carries the native ad scroll component.
		Assert.NotNull(holder.GetChild(1).GetComponent<FacebookNativeAdScroll>());
		Transform done = holder.GetChild(0), free = holder.GetChild(2), locked = holder.GetChild(3), end = holder.GetChild(4);
		Assert.True(done.Find("ChapterCompleted").gameObject.activeSelf);
		// engine.Click returns false for a tap that cannot land, here on a finished chapter.
		Assert.False(engine.Click(done.gameObject));
		Assert.True(free.Find("ImgLock").GetComponent<Image>().enabled);
		Assert.StartsWith("00:29:5", free.Find("Slider/TextTime").GetComponent<Text>().text);
		Assert.InRange(free.Find("Slider").GetComponent<Slider>().value, 0.5f, 0.51f);
		// The video reward's time off is shown as minus 30 minutes.
		Assert.Equal("-00:30:00", free.Find("ButtonWatchVideo/TextRewardTime").GetComponent<Text>().text);
		Assert.True(locked.Find("ImgLock").GetComponent<Image>().enabled);
		Assert.False(locked.Find("Slider").gameObject.activeSelf);
		Assert.Equal("To be continued...", end.Find("Chapter/Text").GetComponent<Text>().text);
		Assert.False(engine.Click(end.gameObject));
		// The free chapter (index 1) is focused one snap further along, past the ad.
		ScrollRectSnapController1 snap = holder.GetComponent<ScrollRectSnapController1>();
		// currentCharacter counts list children, so chapter index 1 sits at 2 once the ad entry is
		// ahead of it.
		Assert.Equal(2, snap.currentCharacter);
		Assert.Equal(snap.snapPositions[2], holder.localPosition.x);
		Assert.Empty(engine.Errors());
	}

	[Fact]
	public void AVideoTakesTheRewardTimeOffAndAtZeroTheChapterUnlocksInTheRunningMenu()
	{
		// 1804 s left, just over the 30-minute reward: after the video about 4 s remain, so 1.5 s
		// later the timer reads 00:00:0x, and 4 more seconds unlock the chapter.
		Engine engine = Play.Returning(("Notify_Time_Chapter_2", "1804"));
		Play.Click(engine, Holder + "/#2");
		// Tapping the waiting chapter asks the phone's side for the rewarded video with id 5.
		Assert.Contains("ShowVideoReward(5)", AndroidJavaObject.Calls);
		engine.RunSeconds(1.5f);
		Transform chapter = Play.Find(Holder + "/#2").transform;
		Assert.StartsWith("00:00:0", chapter.Find("Slider/TextTime").GetComponent<Text>().text);

		engine.RunSeconds(4);
		Assert.False(chapter.Find("ImgLock").GetComponent<Image>().enabled);
		// The unlock pop-up plays in the menu that is already open, without a restart.
		Assert.Equal("ChapterUnlocked", Play.Find(Menu + "PopUpUnlock").GetComponent<Animator>().CurrentState);
		Assert.Equal("Chapter 2", TextAt(Menu + "PopUpUnlock/Chapter/Text").text);
		// The restart shows that the unlock was saved and not only shown.
		engine = Play.Restart();
		Assert.Equal(GlobalEnum.ChapterStatus.Unlock, GlobalVariables.storyBook.listChapter[1].state);
		Assert.False(Play.Find(Holder + "/#2/ImgLock").GetComponent<Image>().enabled);
		Assert.Empty(engine.Errors());
	}

	[Fact]
	public void AVideoThatIsNotReadyShowsTheNoVideoMessage()
	{
		Engine engine = Play.FirstStart();
		// The status names the video id after '#'; NotReady for id 5, the reward video, opens the
		// message pop-up within the next frame.
		engine.SendMessageNextFrame("ZenvirixCMS", "VideoRewardStatus", "NotReady#5");
		engine.RunFrames(1);
		Assert.True(IsOpen(Menu + "PopUpMessage"));
		Assert.Equal("No Video Available!", TextAt(Message).text);
	}

	[Fact]
	public void TheLanguageChoiceRelabelsTheMenusWithItsFontAndHoldsOverRestarts()
	{
		Engine engine = Play.FirstStart();
		engine.RunSeconds(0.5f);
		// A first start opens the language choice after about half a second.
		Assert.True(IsOpen(Menu + "StartLanguage"));
		Play.Click(engine, Menu + "StartLanguage/Languages/_srb");
		Text removeAds = TextAt(Menu + "MainMenu/ButtonRemoveAds/Text");
		// Cyrillic labels use Kit.FallbackFont; choosing English later puts Kit.RegularFont back
		// on the same Text.
		Assert.Equal(("Уклони рекламе", Kit.FallbackFont), (removeAds.text, removeAds.font));
		Assert.Equal("Поглавље 1", TextAt(Holder + "/#0/Chapter/Text").text);
		Assert.Equal("Наставиће се...", TextAt(Holder + "/#4/Chapter/Text").text);

		engine = Play.Restart();
		engine.RunSeconds(1);
		// The language is saved, so the next start skips the language choice.
		Assert.False(IsOpen(Menu + "StartLanguage"));
		Assert.Equal("Поглавље 1", TextAt(Holder + "/#0/Chapter/Text").text);
		Play.Click(engine, Menu + "MainMenu/ButtonOptions");
		engine.RunSeconds(0.5f);
		Play.Click(engine, Menu + "Options/LanguageHolder/_ar");
		removeAds = TextAt(Menu + "MainMenu/ButtonRemoveAds/Text");
		// Arabic text is shaped by ArabicFixer.Fix before it is shown, so the label differs from
		// the raw string; the chapter label shapes only the word and appends the number after it.
		Assert.Equal(ArabicFixer.Fix("إزالة الإعلانات", false, false), removeAds.text);
		Assert.NotEqual("إزالة الإعلانات", removeAds.text);
		Assert.Equal(ArabicFixer.Fix("الفصل", false, false) + " 1", TextAt(Holder + "/#0/Chapter/Text").text);
		Play.Click(engine, Menu + "Options/LanguageHolder/_usa");
		// The removeAds reference taken before the Arabic switch is the same Text, relabelled in
		// place.
		Assert.Equal(("Remove Ads", Kit.RegularFont), (removeAds.text, removeAds.font));
		Assert.Empty(engine.Errors());
	}

	[Fact]
	public void OptionsSwitchTheSoundAndItsMusicSetTheNameAndOpenTheStorePages()
	{
		Engine engine = Play.Returning();
		Play.Click(engine, Menu + "MainMenu/ButtonOptions");
		engine.RunSeconds(0.5f);
		// Sound off disables both AudioSources, the one on Canvas and the one on Canvas/Panel.
		Play.Click(engine, Menu + "Options/ButtonSound");
		Assert.False(SoundManager.soundOn);
		Assert.False(Play.Find("Canvas").GetComponent<AudioSource>().enabled);
		Assert.False(Play.Find("Canvas/Panel").GetComponent<AudioSource>().enabled);
		Assert.Equal("Sound OFF", TextAt(Menu + "Options/ButtonSound/Text").text);
		// The name is typed by setting the input's Text directly before ButtonSetName is tapped;
		// the restart checks it was stored.
		TextAt(Menu + "Options/InputName/Text").text = "Mila";
		Play.Click(engine, Menu + "Options/ButtonSetName");
		Play.Click(engine, Menu + "Options/ButtonRate");
		Play.Click(engine, Menu + "MainMenu/ButtonMoreGames");
		// Rate opens this app's store page and More Games opens the developer page, both built on
		// MainMenuScene.Store.
		Assert.Contains("OpenURL: " + MainMenuScene.Store + "details?id=" + ZenvirixCMS.applicationID, engine.log);
		Assert.Contains("OpenURL: " + MainMenuScene.Store + "developer?id=Studio", engine.log);

		// The restart shows that the sound state and the name were saved; the second tap then
		// turns sound back on.
		engine = Play.Restart();
		Assert.False(Play.Find("Canvas/Panel").GetComponent<AudioSource>().enabled);
		Assert.Equal("Mila", GlobalVariables.strMyName);
		Play.Click(engine, Menu + "MainMenu/ButtonOptions");
		engine.RunSeconds(0.5f);
		Play.Click(engine, Menu + "Options/ButtonSound");
		Assert.True(SoundManager.soundOn && Play.Find("Canvas").GetComponent<AudioSource>().enabled);
		Assert.Empty(engine.Errors());
	}

	[Fact]
	public void AnEmptyNameIsRefusedAndTheOldOneStays()
	{
		Engine engine = Play.FirstStart();
		engine.RunSeconds(0.5f);
		Play.Click(engine, Menu + "StartLanguage/Languages/_usa");
		engine.RunSeconds(0.5f);
		// OK with the name field left empty: the refusal is logged and the default name stays,
		// also after a restart.
		Play.Click(engine, "Canvas/InsertName/ButtonOK");
		Assert.Equal("Player", GlobalVariables.strMyName);
		Assert.Contains("Error: Invalid Format - prazan string", engine.log);
		Play.Restart();
		Assert.Equal("Player", GlobalVariables.strMyName);
	}

	[Fact]
	public void RemoveAdsCannotBuyFromTheBillingAndAReportedPurchaseTurnsTheAdsOff()
	{
		Engine engine = Play.Returning();
		// Before the store reports a load, the button only opens the message and sends no BuyInApp
		// call.
		Play.Click(engine, Menu + "MainMenu/ButtonRemoveAds");
		Assert.Equal("Can't buy at this moment!", TextAt(Message).text);
		Assert.DoesNotContain(AndroidJavaObject.Calls, c => c.StartsWith("BuyInApp"));

		// remove_ads#0 is the purchase report for the remove-ads product that these tests use.
		engine.SendMessageNextFrame("ZenvirixAndroidInApps", "InAppBought", "remove_ads#0");
		engine.RunFrames(1);
		Assert.True(ZenvirixAndroidInApps.STATUS_REMOVEADS);
		Assert.Contains("RemoveAds()", AndroidJavaObject.Calls);
		Button button = Play.Find(Menu + "MainMenu/ButtonRemoveAds").GetComponent<Button>();
		// The remove-ads button is disabled and greyed.
		Assert.Equal((false, Color.gray), (button.interactable, button.image.color));
		// Four children: the ad entry is gone from the chapter list.
		Assert.Equal(4, Play.Find(Holder).transform.childCount);
		Assert.Null(Play.Find("NativeAdScroll"));
		Assert.Empty(engine.Errors());
	}

	[Fact]
	public void RemovedAdsStayRemovedAfterARestart()
	{
		// The purchase is reported on the first start only, so the second start must read it back
		// from saved data.
		Engine engine = Play.FirstStart();
		engine.SendMessageNextFrame("ZenvirixAndroidInApps", "InAppBought", "remove_ads#0");
		engine.RunFrames(1);

		engine = Play.Restart();
		engine.RunSeconds(2);
		Assert.True(ZenvirixAndroidInApps.STATUS_REMOVEADS);
		Assert.False(Play.Find(Menu + "MainMenu/ButtonRemoveAds").GetComponent<Button>().interactable);
		Assert.Equal(4, Play.Find(Holder).transform.childCount);
		Assert.DoesNotContain(Play.Show(Menu + "MainMenu"), l => l.Contains("NativeAdScroll"));
		Assert.Empty(engine.Errors());
	}

	[Fact]
	public void APurchaseReportedNotBoughtShowsTheMessage()
	{
		Engine engine = Play.Returning();
		// OnInAppLoad makes the store usable, so the tap now sends BuyInApp; with no purchase
		// report back, the message opens and ads stay on.
		engine.SendMessageNextFrame("ZenvirixAndroidInApps", "OnInAppLoad", "1#0");
		engine.RunFrames(1);
		Play.Click(engine, Menu + "MainMenu/ButtonRemoveAds");
		Assert.Contains("BuyInApp(remove_ads)", AndroidJavaObject.Calls);
		Assert.True(IsOpen(Menu + "PopUpMessage"));
		Assert.Equal("Can't buy at this moment!", TextAt(Message).text);
		Assert.False(ZenvirixAndroidInApps.STATUS_REMOVEADS);
	}

	[Fact]
	public void TheBackKeyShowsTheExitInterstitialClosesItAndThenQuits()
	{
		Engine engine = Play.Returning();
		// First back asks the phone's side for exit interstitial 3 and shows the bundled picture,
		// since no promotion data was given.
		Escape(engine);
		Assert.Contains("ShowExitInterstitial(3)", AndroidJavaObject.Calls);
		Assert.True(IsOpen(Menu + "PopUpInterstitial"));
		Assert.Equal("BundledInterstitial", ShownPicture());
		// Second back closes the pop-up without quitting; after 1.5 s a third back quits.
		Escape(engine);
		Assert.False(engine.quit || IsOpen(Menu + "PopUpInterstitial"));
		engine.RunSeconds(1.5f);
		Escape(engine);
		Assert.True(engine.quit);
		Assert.Empty(engine.Errors());
	}

	[Fact]
	public void TheBackKeyClosesWhatIsOpenBeforeAskingForTheExitInterstitial()
	{
		Engine engine = Play.FirstStart();
		engine.RunSeconds(0.5f);
		// The language choice waits for a language; the name is then taken as it is.
		Escape(engine);
		Assert.True(IsOpen(Menu + "StartLanguage"));
		Play.Click(engine, Menu + "StartLanguage/Languages/_usa");
		engine.RunSeconds(0.5f);
		// On the name prompt, back closes it.
		Escape(engine);
		Assert.False(IsOpen("Canvas/InsertName"));

		Play.Click(engine, Menu + "MainMenu/ButtonOfferWall");
		Escape(engine);
		Assert.False(IsOpen(Menu + "PopUpCrossPromotionOfferWall"));
		engine.RunSeconds(1.5f);
		Play.Click(engine, Menu + "MainMenu/ButtonOptions");
		engine.RunSeconds(0.5f);
		Escape(engine);
		Assert.False(IsOpen(Menu + "Options"));
		// None of the back presses reached the exit interstitial, and the app did not quit.
		Assert.DoesNotContain("ShowExitInterstitial(3)", AndroidJavaObject.Calls);
		Assert.False(engine.quit);
		Assert.Empty(engine.Errors());
	}

	[Fact]
	public void ThePromotionServerGivesTheOfferWallAndTheExitInterstitialTheirPicturesAndLinks()
	{
		// PROMO_BASE is set for this start, so the promotion data under tests/data/promo is read
		// at start-up.
		Engine engine = WithPromo(PromoData(), () => Play.Returning());
		// This game's own entry and the one whose icon is missing are left out.
		Assert.Equal(new[] { "sample_puzzle", "sample_racer" }, CrossPromotion.ListGamesOfferWall.Select(a => a.appIcon.name));
		// The offer wall button shows one of the loaded icons.
		Assert.StartsWith("sample_", Play.Find(Menu + "MainMenu/ButtonOfferWall").GetComponent<RawImage>().texture.name);
		Play.Click(engine, Menu + "MainMenu/ButtonOfferWall");
		engine.RunSeconds(0.5f);
		Assert.Equal("Sample Racer", TextAt(OfferWallApp + "1/Name").text);
		Assert.Equal("sample_racer", Play.Find(OfferWallApp + "1/Icon").GetComponent<RawImage>().texture.name);
		// Tapping an entry opens its market link.
		Play.Click(engine, OfferWallApp + "1");
		Assert.Contains("OpenURL: market://details?id=com.example.SampleRacer", engine.log);

		// Back closes the offer wall; after the wait, back again brings the exit interstitial with
		// the promotion's picture.
		Escape(engine);
		engine.RunSeconds(1.5f);
		Escape(engine);
		Assert.Equal("exit_sample_puzzle", ShownPicture());
		Play.Click(engine, Picture);
		Assert.Contains("OpenURL: market://details?id=com.example.SamplePuzzle", engine.log);
		Assert.Empty(engine.Errors());
	}

	[Fact]
	public void WithoutThePromotionsPicturesTheBundledOnesAreUsed()
	{
		// No server: the offer wall's button cycles its own icons.
		Engine engine = Play.Returning();
		RawImage icon = Play.Find(Menu + "MainMenu/ButtonOfferWall").GetComponent<RawImage>();
		string first = icon.texture.name;
		engine.RunSeconds(3);
		// Within 3 s the icon has changed from one bundled icon to the other; sorting the names
		// makes the check independent of which came first.
		Assert.Equal(new[] { "BundledIcon1", "BundledIcon2" }, new[] { first, icon.texture.name }.OrderBy(n => n));

		// A server whose interstitial pictures are missing: the bundled exit picture and link.
		string server = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		string android = Path.Combine(server, "content/CrossPromotionUnity/Android");
		Directory.CreateDirectory(android);
		File.Copy(Path.Combine(new Uri(PromoData()).LocalPath, "content/CrossPromotionUnity/Android/interstitial.xml"), Path.Combine(android, "interstitial.xml"));
		// A second start in the same test, with PROMO_BASE pointing at the temp folder.
		engine = WithPromo(new Uri(server).AbsoluteUri, () => Play.Returning());
		Escape(engine);
		Assert.Equal("BundledExitInterstitial", ShownPicture());
		Play.Click(engine, Picture);
		Assert.Contains("OpenURL: market://details?id=com.example.ExitPromotion", engine.log);
		Assert.Empty(engine.Errors());
	}

	[Fact]
	public void BackFromTheStoryTheMenuShowsTheUnlockThatRanOutThereAndTheStartInterstitialAndANewLanguageRereadsTheStory()
	{
		// 10 s left on chapter 2, so the wait runs out while chapter 1 plays.
		Engine engine = WithPromo(PromoData(), () => Play.Returning(("Notify_Time_Chapter_2", "10")));
		Play.Click(engine, Holder + "/#0");
		Assert.True(Scenes.RunUntil(engine, "scene_0"));
		engine.RunSeconds(7);
		Assert.Equal("The first day of college begins.", TextAt("TextBox/Text").text);
		// The unlock that ran out during the story is saved under PlayChapterUnlockAnimation as
		// the chapter number, for the menu to play later.
		Assert.Equal("2", PlayerPrefs.GetString("PlayChapterUnlockAnimation"));

		// The back key goes home.
		Escape(engine);
		Assert.True(Scenes.RunUntil(engine, "MainMenu"));
		engine.RunSeconds(0.3f);
		Assert.Equal("ChapterUnlocked", Play.Find(Menu + "PopUpUnlock").GetComponent<Animator>().CurrentState);
		Assert.Equal("Chapter 2", TextAt(Menu + "PopUpUnlock/Chapter/Text").text);
		// The menu plays the unlock and deletes the key, so the unlock plays once.
		Assert.False(PlayerPrefs.HasKey("PlayChapterUnlockAnimation"));
		// The start interstitial is not open yet; 0.3 s later it opens with the promotion's start
		// picture.
		Assert.False(IsOpen(Menu + "PopUpInterstitial"));
		engine.RunSeconds(0.3f);
		Assert.True(IsOpen(Menu + "PopUpInterstitial"));
		Assert.Equal("start_sample_racer", ShownPicture());
		Play.Click(engine, Picture);
		Assert.Contains("OpenURL: market://details?id=com.example.SampleRacer", engine.log);

		Play.Click(engine, Menu + "PopUpInterstitial/AnimationHolder/Body/ButtonClose");
		Play.Click(engine, Menu + "MainMenu/ButtonOptions");
		engine.RunSeconds(0.5f);
		// Switching to Serbian and entering chapter 1 again makes the story read its lines in the
		// new language.
		Play.Click(engine, Menu + "Options/LanguageHolder/_srb");
		Play.Click(engine, Holder + "/#0");
		Assert.True(Scenes.RunUntil(engine, "scene_0"));
		engine.RunSeconds(5);
		Assert.Equal("Počinje prvi dan koledža.", TextAt("TextBox/Text").text);
		Assert.Empty(engine.Errors());
	}

	[Fact]
	public void GoingToTheBackgroundCoversTheAppWithTheFakeLoadingForItsTime()
	{
		Engine engine = Play.Returning();
		// Found before the pause and kept, so the same object is checked whether active or not.
		GameObject cover = GameObject.Find("FakeLoading").transform.Find("Cover").gameObject;
		// A pause and resume shows the cover and tells the phone's side that loading started.
		engine.Pause(true);
		engine.Pause(false);
		Assert.True(cover.activeSelf);
		Assert.Contains("CMSLoadingStarted()", AndroidJavaObject.Calls);
		// Just before fakeLoadingRemovalTimer the cover still shows; 0.2 s later it is gone and
		// the phone's side is told.
		engine.RunSeconds(FakeLoading.fakeLoadingRemovalTimer - 0.1f);
		Assert.True(cover.activeSelf);
		engine.RunSeconds(0.2f);
		Assert.False(cover.activeSelf);
		Assert.Contains("CMSLoadingHidden()", AndroidJavaObject.Calls);
		Assert.Empty(engine.Errors());
	}
}
