using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes in build order, each with the code that builds it, and the start of a run.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The promotion server's address, which the setting PROMO_BASE maps to a folder or a server
	/// on this machine.
	/// </summary>
	public const string PromotionServer = "https://www.promo-content.example";

	public static List<KeyValuePair<string, Action>> All()
	{
		return new List<KeyValuePair<string, Action>>
		{
			new KeyValuePair<string, Action>("Preload", Preload),
			new KeyValuePair<string, Action>("MainMenu", MainMenuScene.Build),
			new KeyValuePair<string, Action>("Splash", Splash),
			new KeyValuePair<string, Action>("LoadingTransition", LoadingTransition),
			new KeyValuePair<string, Action>("scene_0", StoryScene0.Build),
			new KeyValuePair<string, Action>("DressUp", DressUpScenes.Build),
			new KeyValuePair<string, Action>("DressUpSwimsuit", DressUpScenes.Build),
		};
	}

	/// <summary>
	/// A new run of the game from Preload, with the settings read from the environment.
	/// </summary>
	public static Engine Start()
	{
		WWW.Redirect.Clear();
		string promo = Environment.GetEnvironmentVariable("PROMO_BASE");
		if (!string.IsNullOrEmpty(promo)) WWW.Redirect[PromotionServer] = promo;
		AndroidJavaObject.Calls.Clear();
		return Engine.Boot(All());
	}

	/// <summary>
	/// Runs frames until the scene is loaded (at most the given game time), then one more second.
	/// </summary>
	public static bool RunUntil(Engine engine, string scene, float maxSeconds = 30)
	{
		for (float t = 0; t < maxSeconds && engine.SceneName != scene && !engine.quit; t += engine.step) engine.RunFrames(1);
		engine.RunSeconds(1);
		return engine.SceneName == scene;
	}

	static void Preload()
	{
		new GameObject("PreloadScript").Add<PreloadScript>();
		new GameObject("ZenvirixCMS").Add<ZenvirixCMS>();
		new GameObject("ZenvirixAndroidInApps").Add<ZenvirixAndroidInApps>();
		GameObject sound = new GameObject("SoundManager");
		foreach (string child in new[] { "Clock", "Phone", "Bell", "Money", "Calling", "DoorNock", "DoorBell", "DoorOpen", "PhoneSMS", "WriteOnPaper", "ThrowPaper", "Click_Interface", "Click_Choiceser", "Click_Next" })
		{
			Kit.At(sound, child).Add<AudioSource>();
		}
		sound.Add<SoundManager>();
		GameObject fake = new GameObject("FakeLoading");
		GameObject cover = Kit.At(fake, "Cover").Inactive();
		Kit.Picture(cover, "Background", Kit.Blank("FakeLoadingBackground"));
		Kit.Label(cover, "Loading", "Loading...");
		fake.Add<FakeLoading>();
		new GameObject("CrossPromotion").Add<CrossPromotion>();
		Kit.MainCamera();
	}

	static void Splash()
	{
		GameObject splash = new GameObject("Splash").Inactive();
		Kit.Picture(splash, "Logo", Kit.Blank("SplashLogo"));
		splash.Add<AnimEvents>();
		splash.Add<Animator>().StartIn("Play").OnEnter("Play", 2f, "LoadScene");
		new GameObject("StartInterstitialIntro").Add<StartInterstitialIntro>().splash = splash;
		Kit.MainCamera();
	}

	/// <summary>
	/// Its loading animation ends by loading MainMenu through MenuManager.LoadScene. (A
	/// ScenaControler here would also send the first load on, but would mark the first scene as
	/// loaded, and MainMenu would then take the first start for a return from the story.)
	/// </summary>
	static void LoadingTransition()
	{
		GameObject canvas = new GameObject("Canvas");
		canvas.Add<MenuManager>();
		canvas.Add<Animator>().StartIn("Loading").OnEnter("Loading", 1f, "LoadScene", "MainMenu");
		Kit.Label(canvas, "Text", "Loading...");
		Kit.MainCamera();
	}
}
