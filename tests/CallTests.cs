/*
 * Checks the debug helpers and smaller public calls by driving them as callers do and reading the
 * results back from labels, saved PlayerPrefs keys, files, log lines and component states. Most
 * tests begin with Play.FirstStart and use Play.Restart to prove a setting persisted. Each test
 * ends by asserting that the engine recorded no errors.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The debug helpers and the smaller public calls, called as their callers call them.
/// </summary>
public class CallTests
{
	[Fact]
	public void HelpTestMovesTheSavedPositionTogglesTheChapterMarksControlsAtAnyDepthAndEmptiesTheSave()
	{
		Engine engine = Play.FirstStart();
		GameObject toggle = new GameObject("ChapterToggle");
		toggle.Add<Button>();
		Text label = Kit.Label(toggle, "Text", "Chapter 1");
		HelpTest help = toggle.Add<HelpTest>();
		GameObject sceneButton = new GameObject("2");
		sceneButton.Add<Button>();

		// SetChapNum flips the label on the toggle between "Chapter 1" and "Chapter 2", so two
		// calls bring the text back to where it started.
		help.SetChapNum();
		Assert.Equal("Chapter 2", label.text);
		// The button's name "2" gives the scene to move to; the chapter the story book reports
		// stays at 1.
		help.SetNextSceneParam(sceneButton);
		Assert.Equal(1, GlobalVariables.storyBook.GetCurrentNumOfChapter());
		help.SetChapNum();
		Assert.Equal("Chapter 1", label.text);
		engine = Play.Restart();
		Assert.Equal(new[] { 1, 2, 0, -1, 0 }, new[] { "currentChapter", "currentScene", "currentStoryItem", "currentAnswer", "currentLine" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal(2, GlobalVariables.storyBook.GetCurrentNumOfScene());
		// SetNextSceneIndex(1) rewrites the save to chapter 0 and scene 1.
		new GameObject("Debug").Add<HelpTest>().SetNextSceneIndex(1);
		Assert.Equal(new[] { 0, 1 }, new[] { PlayerPrefs.GetInt("currentChapter"), GlobalVariables.storyBook.GetCurrentNumOfScene() });

		GameObject root = new GameObject("Root");
		root.Add<Button>();
		string[] paths = { "Panel", "Panel/Row/Ok", "Panel/Label", "Slider", "Scroll", "Bar" };
		foreach (string path in paths) Kit.At(root, path);
		Kit.At(root, "Panel/Row/Ok").Add<Button>();
		Kit.At(root, "Slider").Add<Slider>();
		Kit.At(root, "Scroll").Add<ScrollRect>();
		Kit.At(root, "Bar").Add<Scrollbar>();
		// Only descendants that hold a Button, Slider, ScrollRect or Scrollbar get
		// ScrollBarDisableRotOfModel, including the Button three levels down. The root gets none
		// even though it has a Button, and plain Panel and Label objects get none either.
		HelpTest.AddScriptToGuiElements(root);
		Assert.Null(root.GetComponent<ScrollBarDisableRotOfModel>());
		Assert.Equal(new[] { "Panel/Row/Ok", "Slider", "Scroll", "Bar" }, paths.Where(p => root.transform.Find(p).GetComponent<ScrollBarDisableRotOfModel>() != null));

		HelpTest.SaveScreenShoot();
		// Single() also fails if DataSave holds more than one file, so the screenshot must be the
		// only file written there.
		Assert.Matches(@"scr_\d+_\d+_\d+_\d+_\d+_\d+\.png$", Directory.GetFiles(Path.Combine(Application.dataPath, "DataSave")).Single());
		HelpTest.ResetPlayerPrefs();
		// The reset leaves the prefs file as an empty JSON object.
		Assert.Equal("{}", File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerprefs.json")));
		Assert.Empty(engine.Errors());
	}

	[Fact]
	public void AnOlderSavedVersionIsMarkedCurrentAndAFinishedStoryBackAtItsStartUnlocksChaptersTwoAndThree()
	{
		Play.FirstStart();
		// Item 4 stands for a finished story saved away from its start, and item 0 for one back at
		// its start. Both raise app_ver from 2 to 3, but only item 0 unlocks the chapters and
		// records "2" as LastChapterFinished.
		foreach (int item in new[] { 4, 0 })
		{
			PlayerPrefs.SetInt("app_ver", 2);
			PlayerPrefs.SetInt("storyWasFinished", 1);
			PlayerPrefs.SetInt("currentStoryItem", item);
			PlayerPrefs.Save();
			Engine engine = Play.Restart();
			Assert.Equal(3, PlayerPrefs.GetInt("app_ver"));
			var expected = item == 0 ? GlobalEnum.ChapterStatus.Unlock : GlobalEnum.ChapterStatus.Lock;
			// Skip(1).Take(2) picks listChapter indexes 1 and 2, which are chapters two and three.
			Assert.Equal(new[] { expected, expected }, GlobalVariables.storyBook.listChapter.Skip(1).Take(2).Select(c => c.state));
			Assert.Equal(item == 0 ? "2" : "", PlayerPrefs.GetString("LastChapterFinished"));
			Assert.Empty(engine.Errors());
		}
	}

	[Fact]
	public void TheAspectRatioIsTheSmallestWholeWidthAndHeight()
	{
		// 1920 and 1080 share a greatest divisor of 120, giving 16 by 9; 2960 and 1440 share 80,
		// giving 37 by 18.
		Assert.Equal(new Vector2(16, 9), DressUpController.GetAspectRatio(1920, 1080));
		Assert.Equal(new Vector2(37, 18), DressUpController.GetAspectRatio(2960, 1440));
	}

	[Fact]
	public void OneAnimatedPanelIsOpenAtATimeAndAMenuTakesTapsOnlyWhileOpen()
	{
		Engine engine = Play.FirstStart();
		Transform canvas = Play.Find("Canvas").transform;
		MenuManager menus = canvas.GetComponent<MenuManager>();
		Animator language = canvas.Find("MenuHolder/StartLanguage").GetComponent<Animator>();
		Animator insertName = canvas.Find("InsertName").GetComponent<Animator>();
		Animator options = canvas.Find("MenuHolder/Options").GetComponent<Animator>();
		CanvasGroup nameInput = insertName.GetComponent<CanvasGroup>();

		// The first start opens the language choice; the name screen takes its place.
		engine.RunSeconds(0.5f);
		Assert.True(language.GetBool("IsOpen"));
		canvas.GetComponent<ScenaControler>().ShowInsertName();
		Assert.False(language.GetBool("IsOpen"));
		engine.RunFrames(1);
		Assert.True(nameInput.interactable);
		// Opening the panel that is already open leaves it closed and blocks its taps;
		// ShowLastAnimation opens it again.
		menus.PlayOpenAnimation(insertName);
		engine.RunFrames(1);
		Assert.False(insertName.GetBool("IsOpen") || nameInput.interactable);
		menus.ShowLastAnimation();
		Assert.True(insertName.GetBool("IsOpen"));

		// Opened again: closed now and open after the refresh time, taking no taps meanwhile.
		menus.PlayReOpenAnimation(insertName);
		engine.RunFrames(1);
		Assert.False(nameInput.interactable);
		// The reopen completes only after timeForScrollRefresh seconds have run.
		engine.RunSeconds(GlobalVariables.timeForScrollRefresh);
		Assert.True(insertName.GetBool("IsOpen") && nameInput.interactable);
		Assert.True(insertName.gameObject.activeSelf);

		// Opening options closes the name panel, since one animated panel is open at a time.
		menus.PlayOpenAnimation(options);
		Assert.False(insertName.GetBool("IsOpen"));
		menus.PlayStopAnimation(options);
		Assert.False(options.GetBool("IsOpen"));
		// A panel that was stopped is open at once on reopen, with no frames run.
		menus.PlayReOpenAnimation(options);
		Assert.True(options.GetBool("IsOpen"));

		canvas.GetComponent<ScenaControler>().RefreshChapterInterface();
		Assert.Contains("OpenScroll Chapter", engine.log);
		Assert.Empty(engine.Errors());
	}

	[Fact]
	public void MenusAndPopUpsOpenAndCloseAsAskedAndAnEmptySceneNameIsRefused()
	{
		Engine engine = Play.FirstStart();
		Transform canvas = Play.Find("Canvas").transform;
		MenuManager menus = canvas.GetComponent<MenuManager>();
		GameObject main = canvas.Find("MenuHolder/MainMenu").gameObject;
		GameObject options = canvas.Find("MenuHolder/Options").gameObject;

		menus.ShowMenu(options);
		Assert.False(main.activeSelf);
		Assert.True(menus.CurrentMenu == options.GetComponent<Menu>() && menus.CurrentMenu.IsOpen);
		menus.CloseMenu(options);
		Assert.False(options.activeSelf || options.GetComponent<Menu>().IsOpen);

		menus.ShowPopUpMessage("Title", "Body");
		engine.RunFrames(1);
		// Skip(1) passes over the first Text line under the pop-up, and Split(": ") keeps the
		// quoted value, leaving the title and then the body.
		Assert.Equal(new[] { "\"Title\"", "\"Body\"" }, Play.Show("Canvas/PopUps/PopUpMessage").Where(l => l.Contains("/Text")).Skip(1).Select(l => l.Split(": ")[1]));
		engine.Click("Canvas/PopUps/PopUpMessage/AnimationHolder/Body/ButtonClose");
		Assert.False(canvas.Find("PopUps/PopUpMessage").GetComponent<Menu>().IsOpen);
		// Closing clears IsOpen at once, but the object is deactivated only once 1.2 seconds have
		// run.
		engine.RunSeconds(1.2f);
		Assert.False(canvas.Find("PopUps/PopUpMessage").gameObject.activeSelf);
		// This message goes to the pop-up under MenuHolder, not the one under PopUps.
		menus.ShowPopUpDialogCustomMessageText2("Later");
		Assert.Contains(Play.Show("Canvas/MenuHolder/PopUpMessage"), l => l.EndsWith("TextMessage: \"Later\""));

		menus.LoadScene("");
		menus.LoadSceneAsync("");
		engine.RunFrames(1);
		Assert.Equal("MainMenu", engine.SceneName);
		// A count of 2 shows that the plain load and the async load each refuse the empty name and
		// log once, leaving MainMenu loaded.
		Assert.Equal(2, engine.log.Count(l => l == "Can't load scene: Level name to set"));
		menus.LoadSceneAsync("Splash");
		engine.RunFrames(1);
		Assert.Equal("Splash", engine.SceneName);
		Assert.Empty(engine.Errors());
	}

	[Fact]
	public void TheSoundSwitchFlipsAndKeepsTheMusicSettingAndMutingLeavesItAlone()
	{
		Engine engine = Play.FirstStart();
		Assert.True(SoundManager.soundOn);
		// Clock starts playing before the switch, so StopAllEffect is tested on an effect started
		// while sound was on.
		SoundManager.SoundAction("Clock");
		SoundManager.SoundSwitch();
		Assert.False(Play.Find("Canvas").GetComponent<AudioSource>().enabled || Play.Find("Canvas/Panel").GetComponent<AudioSource>().enabled);
		// An effect that played when sound went off still stops.
		SoundManager.StopAllEffect();
		Assert.False(Play.Get<AudioSource>("SoundManager/Clock").isPlaying);
		// The off setting survives the restart, and the next switch turns the canvas audio back
		// on.
		engine = Play.Restart();
		Assert.False(SoundManager.soundOn || Play.Find("Canvas").GetComponent<AudioSource>().enabled);
		SoundManager.SoundSwitch();
		Assert.True(SoundManager.soundOn && Play.Find("Canvas/Panel").GetComponent<AudioSource>().enabled);

		GameObject sounds = Play.Find("SoundManager");
		// The effects are the AudioSources on SoundManager's direct children.
		AudioSource[] effects = sounds.transform.Cast<Transform>().Select(t => t.GetComponent<AudioSource>()).ToArray();
		sounds.GetComponent<SoundManager>().MuteAllSounds();
		// Muting changes only the sources, so soundOn stays true.
		Assert.True(effects.All(a => a.mute) && SoundManager.soundOn);
		sounds.GetComponent<SoundManager>().UnmuteAllSounds();
		Assert.DoesNotContain(effects, a => a.mute);
		Assert.Empty(engine.Errors());
	}

	[Fact]
	public void PreloadGoesOnToTheSceneSetAsNextInsteadOfTheSplash()
	{
		Play.NewDataFolder();
		// An empty action discards engine output for this test.
		Engine.output = s => { };
		Engine engine = Scenes.Start();
		// nextScene is set after the start but before any time runs, so when Preload moves on it
		// goes to MainMenu instead of the splash.
		PreloadScript.nextScene = "MainMenu";
		engine.RunSeconds(1);
		Assert.Equal("MainMenu", engine.SceneName);
		Assert.Empty(engine.Errors());
	}
}
