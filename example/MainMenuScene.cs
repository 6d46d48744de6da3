/*
 * Builds the MainMenu scene: a Canvas holding the menus, pop-ups and menu scripts, plus separate
 * Aplikacija, AplikacijaMenu, NotificationLogic and camera roots. Every object is found or made by
 * path through Kit, so a second call with the same path reuses the object and only adds what is
 * missing. Button listeners call the scripts made here, and several of them set
 * EscapeButton.StateToEscape to match the menu they open or close. Build ends by handing
 * LanguageManager and MenuManager their lists of menus, hidden objects and ad holders.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MainMenu: the chapter list, the language and options menus, the pop-ups and the objects the
/// menu scripts look up.
/// </summary>
public static class MainMenuScene
{
	/// <summary>
	/// Each code gets two flag buttons named after it, one in the options' LanguageHolder and one
	/// in StartLanguage/Languages. Both show the sprite "Flag" plus the code, such as Flag_usa.
	/// </summary>
	public static readonly string[] Languages = { "_usa", "_srb", "_ar" };
	/// <summary>
	/// The store's address in the links (a placeholder: this example opens no real store).
	/// </summary>
	public const string Store = "https://store.example/apps/";

	public static void Build()
	{
		GameObject canvas = new GameObject("Canvas");
		canvas.Add<AudioSource>();
		MenuManager menuManager = canvas.Add<MenuManager>();
		ScenaControler scena = canvas.Add<ScenaControler>();
		LanguageManager language = canvas.Add<LanguageManager>();
		language.regularFont = Kit.RegularFont;
		language.fallBackFont = Kit.FallbackFont;
		language.koreanFont = new Font("Korean");
		Kit.At(canvas, "Panel").Add<AudioSource>();

		// The rate link is Store plus "details?id=" plus the application id field, and the
		// more-games link reuses Store. The interstitial pop-up below also points at the
		// more-games link.
		GameObject aplikacija = new GameObject("Aplikacija");
		Aplikacija app = aplikacija.Add<Aplikacija>();
		app.rateUrlGooglePlay = Store + "details?id=" + ZenvirixCMS.applicationID;
		app.moreGamesUrlGooglePlay = Store + "developer?id=Studio";
		EscapeButton escape = new GameObject("AplikacijaMenu").Add<EscapeButton>();
		new GameObject("NotificationLogic").Add<NotificationLogic>();
		Kit.MainCamera();

		// MenuHolder collects most menus and pop-ups. InsertName and the PopUps/... objects sit
		// directly under Canvas.
		GameObject holder = Kit.At(canvas, "MenuHolder");

		// The main menu with the chapter list.
		Menu mainMenu = Kit.Menu(holder, "MainMenu");
		Language_MainMenu mainTexts = mainMenu.gameObject.Add<Language_MainMenu>();
		// The buttons the language files have no text for show pictures.
		Button play = Kit.Tap(mainMenu.gameObject, "ButtonPlay", null, app.SoundClick);
		play.image.sprite = Kit.Blank("IconPlay");
		play.interactable = false;
		scena.playButton = play.gameObject;
		scena.btnRemoveAds = Kit.Tap(mainMenu.gameObject, "ButtonRemoveAds", LanguageManager.removeAds, app.RemoveAds);
		scena.btnRestore = Kit.Tap(mainMenu.gameObject, "ButtonRestore", LanguageManager.restore, app.Restore);
		// Find("Text") works because Kit.Tap puts a label's Text on a child named "Text".
		mainTexts.removeAds = scena.btnRemoveAds.transform.Find("Text").GetComponent<Text>();
		mainTexts.restore = scena.btnRestore.transform.Find("Text").GetComponent<Text>();
		Kit.Tap(mainMenu.gameObject, "ButtonMoreGames", null, app.MoreGames).image.sprite = Kit.Blank("IconMoreGames");
		// Options is made before its opening button so the listener can capture it.
		Menu options = Kit.Menu(holder, "Options");
		Kit.Tap(mainMenu.gameObject, "ButtonOptions", null, () =>
		{
			menuManager.PlayOpenAnimation(options.GetComponent<Animator>());
			escape.StateToEscape = "options";
		}).image.sprite = Kit.Blank("IconOptions");
		Menu offerWall = Kit.PopUp(holder, "PopUpCrossPromotionOfferWall", () => menuManager);
		Button offerWallButton = Kit.Tap(mainMenu.gameObject, "ButtonOfferWall", null, () =>
		{
			CrossPromotion.Instance.InitializeOfferWall(canvas.transform);
			menuManager.ShowPopUpMenu(offerWall.gameObject);
		});
		RawImage offerWallIcon = offerWallButton.gameObject.Add<RawImage>();
		OfferWallIconChanger iconChanger = offerWallButton.gameObject.Add<OfferWallIconChanger>();
		iconChanger.listOfIcons = new Texture[] { new Texture2D { name = "BundledIcon1" }, new Texture2D { name = "BundledIcon2" } };
		// There are four slots, App0 to App3. Kit.Tap is given the slot's parent and name, so At
		// finds the slot instead of making a new one and adds an Image, a Button and GetApp to it.
		for (int i = 0; i < 4; i++)
		{
			GameObject item = Kit.At(offerWall.gameObject, "AnimationHolder/Body/ContentHolder/ContentBg/ScrollView/App" + i);
			OfferWallLink link = item.Add<OfferWallLink>();
			link.appLink = string.Empty;
			Kit.Tap(item.transform.parent.gameObject, item.name, null, link.GetApp);
			Kit.Picture(item, "Frame");
			Kit.At(item, "Icon").Add<RawImage>();
			Kit.Label(item, "Name");
		}

		ChapterSelectionController chapters = BuildChapterSelection(mainMenu.gameObject, holder);

		// The first start's language choice, then the name.
		Menu startLanguage = Kit.Menu(holder, "StartLanguage");
		Language_StartLanguage startTexts = startLanguage.gameObject.Add<Language_StartLanguage>();
		startTexts.chooseLanguage = Kit.Label(startLanguage.gameObject, "TextChooseLanguage");
		Menu insertName = Kit.Menu(canvas, "InsertName");
		Language_InsertName insertTexts = insertName.gameObject.Add<Language_InsertName>();
		insertTexts.insertName = Kit.Label(insertName.gameObject, "TextInsertName");
		// OK passes this Text to SetName, so whatever the Text holds when OK is tapped becomes the
		// name.
		Text typedName = Kit.Label(insertName.gameObject, "InputName/Text");

		// Options: sound, language, name, rate.
		AplicationOptionController optionController = options.gameObject.Add<AplicationOptionController>();
		Language_Options optionTexts = options.gameObject.Add<Language_Options>();
		optionController.sprtSoundOn = Kit.Blank("SoundOn");
		optionController.sprtSoundOff = Kit.Blank("SoundOff");
		// After toggling the sound, the option texts are refreshed through OnLanguageChange.
		Button sound = Kit.Tap(options.gameObject, "ButtonSound", null, () =>
		{
			optionController.SetSound();
			optionTexts.OnLanguageChange();
		});
		optionController.soundButton = sound.image;
		optionTexts.sound = Kit.Label(sound.gameObject, "Text");
		optionTexts.languages = Kit.Label(options.gameObject, "TextLanguages");
		optionController.curentlanguageImage = Kit.Picture(options.gameObject, "ImageLanguage");
		optionController.btnLanguageHolder = Kit.At(options.gameObject, "LanguageHolder").transform;
		optionController.inputName = Kit.Label(options.gameObject, "InputName/Text");
		Button setName = Kit.Tap(options.gameObject, "ButtonSetName", null, () => optionController.SetName(optionController.inputName));
		optionTexts.setName = Kit.Label(setName.gameObject, "Text");
		Button rate = Kit.Tap(options.gameObject, "ButtonRate", null, app.Rate);
		optionTexts.rate = Kit.Label(rate.gameObject, "Text");
		escape.btnOptionsExit = Kit.Tap(options.gameObject, "ButtonExit", "X", () =>
		{
			menuManager.PlayStopAnimation(options.GetComponent<Animator>());
			escape.StateToEscape = "exit";
		});
		// b and first are declared inside the loop, so each closure keeps its own pair. The
		// first-start flag passes the options flag b to SetLanguage, not itself, then closes
		// StartLanguage, shows the name entry and sets the escape state to "name".
		foreach (string code in Languages)
		{
			Button b = Kit.Tap(optionController.btnLanguageHolder.gameObject, code, null);
			b.image.sprite = Kit.Blank("Flag" + code);
			b.onClick.AddListener(() => optionController.SetLanguage(b.gameObject));
			Button first = Kit.Tap(startLanguage.gameObject, "Languages/" + code, null);
			first.image.sprite = b.image.sprite;
			first.onClick.AddListener(() =>
			{
				optionController.SetLanguage(b.gameObject);
				menuManager.PlayStopAnimation(startLanguage.GetComponent<Animator>());
				scena.ShowInsertName();
				escape.StateToEscape = "name";
			});
		}
		escape.btnSetNameExit = Kit.Tap(insertName.gameObject, "ButtonOK", "OK", () =>
		{
			optionController.SetName(typedName);
			menuManager.PlayStopAnimation(insertName.GetComponent<Animator>());
			escape.StateToEscape = "exit";
		});

		// Pop-ups.
		Menu message = Kit.PopUp(holder, "PopUpMessage", () => menuManager);
		Kit.Label(message.gameObject, "AnimationHolder/Body/ContentHolder/TextBG/TextMessage");
		chapters.messagePopup = message.gameObject;
		Menu interstitial = Kit.PopUp(holder, "PopUpInterstitial", () => menuManager);
		GameObject picture = Kit.At(interstitial.gameObject, "AnimationHolder/Body/ContentHolder/InterstitialPicture");
		InterstitialLink interstitialLink = picture.Add<InterstitialLink>();
		Kit.Tap(picture.transform.parent.gameObject, picture.name, null, interstitialLink.GetApp);
		menuManager.crossPromotionInterstitial = interstitial.gameObject;
		// Holder/PopUpInterstitial and this Canvas/PopUps/PopUpInterstitial are two separate
		// objects. This one carries the bundled start and exit pictures and links and is
		// deactivated below.
		GameObject bundled = Kit.At(canvas, "PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture");
		InterstitialLink bundledLink = bundled.Add<InterstitialLink>();
		bundledLink.startInterstitial = new Texture2D { name = "BundledStartInterstitial" };
		bundledLink.exitInterstitial = new Texture2D { name = "BundledExitInterstitial" };
		bundledLink.startInterstitialLink = Store + "details?id=com.example.StartPromotion";
		bundledLink.exitInterstitialLink = Store + "details?id=com.example.ExitPromotion";
		// The pop-up's own picture and link, shown while the promotion server gave none.
		picture.Add<RawImage>().texture = new Texture2D { name = "BundledInterstitial" };
		interstitialLink.appLink = app.moreGamesUrlGooglePlay;
		Kit.At(canvas, "PopUps/PopUpInterstitial").Inactive();
		// Like PopUpInterstitial, this is a second PopUpMessage, the one under PopUps, apart from
		// the one under MenuHolder.
		Menu popUpsMessage = Kit.PopUp(canvas, "PopUps/PopUpMessage", () => menuManager);
		Kit.Label(popUpsMessage.gameObject, "AnimationHolder/Body/HeaderHolder/TextHeader");
		Kit.Label(popUpsMessage.gameObject, "AnimationHolder/Body/ContentHolder/TextBG/TextMessage");
		// PopUpUnlock is built without Kit.Menu, so it has no Menu or CanvasGroup. Screen.Show
		// therefore lists it whenever it is active.
		GameObject unlock = Kit.At(holder, "PopUpUnlock");
		unlock.Add<Animator>();
		Kit.Picture(unlock, "Chapter_Img");
		Kit.Label(unlock, "Chapter/Text");
		chapters.unlockPopup = unlock;
		chapters.unlockParticleEmmiters = new[] { Kit.At(unlock, "Particles").Inactive() };

		Kit.At(canvas, "Chapters/ChapterScroll/Scroll").Add<ScrollManager>();
		Kit.At(canvas, "TransitionCover").Add<Animator>();

		// These are the menus whose texts LanguageManager receives; the pop-ups are not among
		// them.
		language.arrAllMeniWithLanguage = new[] { mainMenu.gameObject, startLanguage.gameObject, options.gameObject, insertName.gameObject };
		menuManager.CurrentMenu = mainMenu;
		// MainMenu, StartLanguage and PopUpUnlock are left out of this list.
		menuManager.disabledObjects = new[] { options.gameObject, insertName.gameObject, message.gameObject, interstitial.gameObject, offerWall.gameObject, popUpsMessage.gameObject };
		menuManager.nativeAdHolders = new[] { chapters.nativeAdHolder };
	}

	/// <summary>
	/// Builds the chapter scroll under MainMenu: a ScrollRect with a snapping Holder, a native ad
	/// card and an inactive chapter button prefab. Returns the controller so Build can attach the
	/// pop-ups to it.
	/// </summary>
	static ChapterSelectionController BuildChapterSelection(GameObject mainMenu, GameObject holder)
	{
		GameObject selection = Kit.At(mainMenu, "ChapterSelection");
		selection.Add<ScrollRect>();
		ChapterSelectionController chapters = selection.Add<ChapterSelectionController>();
		chapters.refreshrate = 1;
		chapters.chapterScrollHolder = Kit.At(selection, "Holder");
		chapters.chapterScrollHolder.Add<ScrollRectSnapController1>();

		GameObject ad = Kit.At(selection, "NativeAdScroll");
		ad.Add<SpriteRenderer>();
		FacebookNativeAdScroll adScroll = ad.Add<FacebookNativeAdScroll>();
		adScroll.placementID = "chapter_scroll_native";
		adScroll.title = Kit.Label(ad, "Ad/Title");
		adScroll.callToAction = Kit.Label(ad, "Ad/ButtonCallToAction/Text");
		// The label at Ad/ButtonCallToAction/Text is made first. This Tap finds the same object
		// and, given a null label, adds no second Text.
		adScroll.callToActionButton = Kit.Tap(ad, "Ad/ButtonCallToAction", null);
		adScroll.iconImage = Kit.Picture(ad, "Ad/Icon");
		adScroll.adChoices = Kit.At(ad, "Ad/AdChoices").Add<AudienceNetwork.AdChoices>();
		Kit.At(ad, "Ad").Inactive();
		// What stands in the ad's place while it has none: an empty card.
		Kit.At(ad, "Placeholder");
		chapters.nativeAdHolder = ad;

		// The chapter button each chapter gets a copy of.
		GameObject button = new GameObject("ChapterButton").Inactive();
		button.Add<Image>();
		button.Add<Button>();
		Kit.Picture(button, "Chapter_Img");
		Kit.Label(button, "Chapter/Text");
		Kit.Picture(button, "ImgLock", Kit.Blank("Lock"));
		Kit.At(button, "Slider").Add<Slider>();
		Kit.Label(button, "Slider/TextTime");
		// Only a picture on the chapter's button: a tap on it is a tap on the chapter.
		Kit.Label(Kit.Picture(button, "ButtonWatchVideo", Kit.Blank("WatchVideo")).gameObject, "TextRewardTime");
		Kit.Label(button, "ChapterCompleted/Text", "Completed").transform.parent.gameObject.Inactive();
		chapters.chapterButtonPrefab = button;

		// The ten icons are named ChapterIcon1 to ChapterIcon10.
		var icons = new List<Sprite>();
		for (int i = 1; i <= 10; i++) icons.Add(Kit.Blank("ChapterIcon" + i));
		chapters.chapterIcons = icons.ToArray();
		return chapters;
	}
}
