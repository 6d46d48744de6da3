/*
 * Plays chapter stories by tapping the story's own buttons and reading back what is shown. Runs
 * start with Play.Returning, often with saved progress from At. Enter taps a chapter button and
 * waits for scene_0. Next, Answer, Continue and DressUpAndBack each tap once and end in Say, which
 * finishes any typing and returns the last shown line, so the checks read in the story's order.
 * State, Sprite and Active read animator states, image sprites and presence by path, and saved
 * PlayerPrefs are checked where an action stores or clears them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The story in scene_0: from a chapter's tap through its lines, choices, actions and ends, and
/// back after leaving. The player's name is the default, "Player", unless a test saves another.
/// </summary>
public class StoryTests
{
	/// <summary>
	/// Chapters ends in '#' so a button's child index can be appended.
	/// </summary>
	const string Talk = "Canvas/Panel/Talk/", Chapters = "Canvas/MenuHolder/MainMenu/ChapterSelection/Holder/#";

	/// <summary>
	/// Saved progress at a scene (its index in the chapter), story item and line.
	/// </summary>
	static (string, object)[] At(int scene, int item, int line = 0)
	{
		// All three keys are ints, which Returning writes with SetInt.
		return new (string, object)[] { ("currentScene", scene), ("currentStoryItem", item), ("currentLine", line) };
	}

	/// <summary>
	/// A tap on a chapter's button (its child in the list: 0 is chapter 1, then the ad, chapters 2
	/// and 3) and what the story shows first.
	/// </summary>
	static string Enter(Engine e, int button)
	{
		Play.Click(e, Chapters + button);
		// Waits up to 250 frames for the scene change; the assert after it fails the test if the
		// change never came.
		for (int i = 0; i < 250 && e.SceneName != "scene_0"; i++) e.RunFrames(1);
		Assert.Equal("scene_0", e.SceneName);
		return Say(e);
	}

	/// <summary>
	/// The line on the screen (in the text box, or on the phone), typed to its end by a tap on
	/// ButtonEOL if it is still typing; null when neither shows a text.
	/// </summary>
	static string Say(Engine e)
	{
		// One second lets the line start and its box open before the tap.
		e.RunSeconds(1);
		// ButtonEOL is present only while a line is typing; tapping it shows the whole line.
		if (Play.Find(Talk + "ButtonEOL") != null) Play.Click(e, Talk + "ButtonEOL");
		// Show gives lines formatted as path: "text"; the last line with either kind of text wins.
		string l = Play.Show(Talk.TrimEnd('/')).LastOrDefault(s => s.Contains("TextBox/Text: ") || s.Contains("Message/Text: "));
		// Cuts through the opening quote, drops the closing one and turns escaped line breaks into
		// spaces, so "A \nB" comes back as "A B"; with no match this returns null.
		return l?.Substring(l.IndexOf(": \"") + 3).TrimEnd('"').Replace(" \\n", " ").Replace("\\n", " ");
	}

	static string Next(Engine e)
	{
		Play.Click(e, Talk + "ButtonNext");
		return Say(e);
	}

	static string Answer(Engine e, int i)
	{
		Play.Click(e, Talk + "Choiceser/Answer" + i);
		return Say(e);
	}

	/// <summary>
	/// The continue button at a scene's end: the cover closes and scene_0 loads the next scene.
	/// </summary>
	static string Continue(Engine e)
	{
		Play.Click(e, "Canvas/Panel/ButtonContinue");
		// 1.5 s lets the cover close and scene_0 load the next scene.
		e.RunSeconds(1.5f);
		return Say(e);
	}

	/// <summary>
	/// The next tap on a DressUp line leaves for the dress-up scene; its cover's closing brings
	/// the story back (AnimationEventController.GoToNextScene loads scene_0).
	/// </summary>
	static string DressUpAndBack(Engine e, string scene)
	{
		Play.Click(e, Talk + "ButtonNext");
		// 3.5 s lets the cover close and the dress-up scene load; the test then loads scene_0
		// itself instead of playing the dress-up.
		e.RunSeconds(3.5f);
		Assert.Equal(scene, e.SceneName);
		Application.LoadLevel("scene_0");
		e.RunFrames(1);
		return Say(e);
	}

	static string State(string path) => Play.Get<Animator>(path).CurrentState;
	/// <summary>
	/// Null when the Image has no sprite.
	/// </summary>
	static string Sprite(string path) => Play.Get<Image>(path).sprite?.name;
	/// <summary>
	/// Presence means Play.Find resolves the path, which these tests treat as shown.
	/// </summary>
	static bool Active(string path) => Play.Find(path) != null;

	[Fact]
	public void ChapterTapLoadsScene0AndShowsItsLinesOneByOneInTheChosenLanguage()
	{
		// Language and name are saved before the start, so the story is told in Serbian with the
		// saved name.
		Engine e = Play.Returning(("choosenLanguage", "_srb"), ("myname", "Mila"));
		Play.Click(e, Chapters + 0);
		e.RunSeconds(1.5f);
		// At 1.5 s the menu is still there: the scene change takes longer.
		Assert.Equal("MainMenu", e.SceneName);
		for (int i = 0; i < 100 && e.SceneName != "scene_0"; i++) e.RunFrames(1);
		Assert.Equal("scene_0", e.SceneName);
		// Serves the next native ad, so the story's ad holder shows its title.
		AudienceNetwork.NativeAd.ServeNextAd("Study planner", "Install");

		e.RunSeconds(0.9f);
		Assert.Equal("Open", State("Canvas/TransitionCover"));
		Assert.Equal("Classroom", Sprite("Canvas/Panel/Image"));
		Assert.Equal("HUGO + MILA", Play.Get<Text>("Canvas/Panel/Props/Bench/Text").text);
		Assert.Equal("Open", State(Talk + "Actor_Narator"));
		Assert.Equal("Open", State(Talk + "Actor_Narator/HolderTexBox/PositionTexBox/TextBox"));
		string typed = Play.Get<Text>(Talk + "Actor_Narator/HolderTexBox/PositionTexBox/TextBox/Text").text;
		// At 0.9 s the line is still typing: a non-empty prefix under 20 characters.
		Assert.True(typed.Length > 0 && typed.Length < 20 && "Počinje prvi dan koledža.".StartsWith(typed), typed);
		// Next stays hidden while a line types.
		Assert.False(Active(Talk + "ButtonNext"));
		Play.Click(e, Talk + "ButtonEOL");
		// Finishing the line closes the narrator's mic.
		Assert.Equal("Closed", State(Talk + "Actor_Narator/HolderTexBox/Image/Shadow/Mic"));
		Assert.Equal("Počinje prvi dan koledža.", Say(e));
		Assert.Contains("Canvas/Panel/NativeAdsHolder/NativeAd_Classroom/Ad/Title: \"Study planner\"", Play.Show("Canvas"));

		Assert.Equal("Mila staje na vratima učionice.", Next(e));
		Assert.Equal("Prvo moram da izaberem odeću.", Next(e));
		Assert.Equal("Closed", State(Talk + "Actor_Narator"));
		Assert.Equal("Open", State(Talk + "Actor_Me"));
		// The TextBox found is the one under the speaking actor.
		Assert.Equal(Talk + "Actor_Me/HolderTexBox/PositionTexBox/TextBox", Program.Path(Object.FindObjectOfType<TextBox>().gameObject));
		Play.NoErrors(e);
	}

	[Fact]
	public void ArabicChosenAtTheFirstStartTellsTheStoryInArabicAndStaysSaved()
	{
		Engine e = Play.FirstStart();
		e.RunSeconds(0.5f);
		Play.Click(e, "Canvas/MenuHolder/StartLanguage/Languages/_ar");
		e.RunSeconds(0.5f);
		Play.Click(e, "Canvas/InsertName/ButtonOK");
		// Arabic lines are shaped by ArabicFixer; Trim drops padding around the shown text.
		Assert.Equal(ArabicSupport.ArabicFixer.Fix("يبدأ اليوم الأول في الكلية.", false, false), Enter(e, 0).Trim());

		Play.Restart();
		Assert.Equal(("_ar", "_ar"), (GlobalVariables.strMyLanguage, PlayerPrefs.GetString("choosenLanguage")));
	}

	[Fact]
	public void EveryStoryActionOfChapterOneDoesWhatItsCodeDoes()
	{
		Engine e = Play.FirstStart();
		// Entered straight after a first start with no language tap, so the story is in English
		// with the default name.
		Assert.Equal("The first day of college begins.", Enter(e, 0));
		AudioSource music = GameObject.Find("Canvas").GetComponent<AudioSource>();
		Assert.True(music.clip.name == "UcionicaTisina" && music.isPlaying);
		Next(e);
		Assert.Equal("First I have to pick my clothes.", Next(e));
		// The DressUp line moved the line count to 1 without saving, so currentLine still reads 0.
		Assert.Equal(1, GlobalVariables.storyBook.GetCurrentNumOfLine());
		Assert.Equal(0, PlayerPrefs.GetInt("currentLine"));

		// Coming back from the dress-up shows the next line, with the curly hair on.
		Assert.Equal("Curly hair today, I think.", DressUpAndBack(e, "DressUp"));
		Assert.True(Active(Talk + "Actor_Me/HairFront/Curly") && !Active(Talk + "Actor_Me/HairFront/Straight"));
		Assert.Equal("Open", State(Talk + "Actor_Me/HolderTexBox/Cloud"));
		Assert.False(Active(Talk + "Actor_Me/HolderTexBox/PositionTexBox/TextBox/Shadow"));
		Assert.Equal("Hi! I am Hugo. Nice to meet you.", Next(e));
		Assert.Equal("Hugo_Casual", Sprite(Talk + "Actor_Hugo/Telo"));
		Assert.Equal("Left", Play.Find(Talk + "Actor_Hugo").tag);
		// Hugo entering on the left pans the background from center to left.
		Assert.Equal("CenterToLeft", State("Canvas/Panel/Image"));
		Assert.Equal("And I am Ana. I just won the lottery!", Next(e));
		Assert.Equal("Ana_Elegant", Sprite(Talk + "Actor_Ana/Telo"));
		Assert.Equal(1, Play.Get<ParticleSystem>(Talk + "Actor_Ana/Money").playCount);
		Next(e);
		Next(e);
		Assert.Equal("Great! I will text you the details.", Answer(e, 0));
		// The answer stores the next scene's number and the condition that later items are
		// filtered on.
		Assert.True(PlayerPrefs.GetString("NextScene_") == "2" && PlayerPrefs.GetString("StoryCondition") == "Hugo");
		Next(e);

		Assert.Equal("Half past three.", Continue(e));
		// Half past three: 3.5 hours × 30° gives the short hand -105° and 30 minutes × 6° gives
		// the long hand -180°, negative as the z rotation turns clockwise.
		Assert.Equal(-105f, Play.Get<RectTransform>(Talk + "Actor_Narator_Clock/HolderTexBox/Image/Shadow/Clock/mala").localEulerAngles.z);
		Assert.Equal(-180f, Play.Get<RectTransform>(Talk + "Actor_Narator_Clock/HolderTexBox/Image/Shadow/Clock/velika").localEulerAngles.z);
		Assert.Equal("Open", State(Talk + "Actor_Narator_Clock/HolderTexBox/Image/Shadow/Clock"));
		Assert.True(Play.Get<AudioSource>("SoundManager/Clock").isPlaying);
		Assert.Equal("Pool party at eight!", Next(e));
		Assert.False(Play.Get<AudioSource>("SoundManager/Clock").isPlaying);
		Assert.Equal("Caller_Hugo", Sprite(Talk + "Actor_Narator_Phone/Phone/Message/Caller"));
		Assert.Equal("Open", State(Talk + "Actor_Narator_Phone/Phone"));
		Assert.True(Play.Get<AudioSource>("SoundManager/PhoneSMS").isPlaying);
		// The phone step shows a photo and no text, so Say returns null.
		Assert.Null(Next(e));
		Assert.Contains(Talk + "Actor_Narator_Phone/Phone/Photo: [Pool]", Play.Show("Canvas"));
		Assert.Equal("Closed", State(Talk + "Actor_Narator_Phone/Phone"));
		Assert.False(Play.Get<AudioSource>("SoundManager/PhoneSMS").isPlaying);
		Assert.Equal("A pool party? I need a swimsuit!", Next(e));
		// NextScene_ is removed once it has been used.
		Assert.False(PlayerPrefs.HasKey("NextScene_"));

		Assert.Equal("You look great, Player!", DressUpAndBack(e, "DressUpSwimsuit"));
		Assert.Equal("Late at night, Player comes home.", Next(e));
		Assert.Equal("Bedroom", Sprite("Canvas/Panel/Image"));
		// The bedroom is dimmed to grey at 66/255 per channel; the next line sets it back to
		// white.
		Assert.Equal(new Color(66 / 255f, 66 / 255f, 66 / 255f), Play.Get<Image>("Canvas/Panel/Image").color);
		Assert.Equal("Back to my shirt and shorts.", Next(e));
		// The saved outfit string, which the next action clears.
		Assert.StartsWith("Shirts#Shirts_0|_#_|_#_|JeansShorts#JeansShorts_0|_#_|", PlayerPrefs.GetString("actor_decor_Me"));
		Assert.True(Play.Get<Image>(Talk + "Actor_Me/Clothes/Shirt").enabled);
		Assert.Equal(Color.white, Play.Get<Image>("Canvas/Panel/Image").color);
		Assert.Equal("Tomorrow I will wear something casual.", Next(e));
		Assert.False(PlayerPrefs.HasKey("actor_decor_Me"));
		Assert.Equal("Me_Casual", Sprite(Talk + "Actor_Me/Body"));
		Next(e);

		Assert.Equal("Did you like the party?", Continue(e));
		Assert.Equal("Catch the ball!", Next(e));
		Assert.Equal("Fly", State(Talk + "BasketballMoving/Ball"));
		Assert.Equal("Got it!", Next(e));
		Assert.Equal("Catch", State(Talk + "BasketballMoving/Ball"));
		Assert.Equal("Me_Skin_1", Sprite(Talk + "Actor_Me/Body"));
		Assert.Equal("1", PlayerPrefs.GetString("actor_decor_simple_Me"));
		Assert.Equal("That was fun.", Next(e));
		Assert.False(Active(Talk + "BasketballMoving"));
		Assert.Equal("Closed", State(Talk + "Actor_Me/HolderTexBox/Cloud"));
		Assert.Equal("Psst! Read the note!", Next(e));
		Assert.Equal("Single_Neutral", Sprite(Talk + "Actor_Single/emotion"));
		Assert.False(Active(Talk + "Actor_Single/HolderTexBox/PositionTexBox/TextBox/Shadow"));
		Assert.True(Active(Talk + "PaperFlaying") && Play.Get<AudioSource>("SoundManager/ThrowPaper").isPlaying);
		Assert.Equal("Under the bench lies an old photo.", Next(e));
		Assert.True(Active(Talk + "FoundPhoto"));
		// An action with no handler only logs an error; the line still shows and Next stays
		// usable, and NoErrors counts only exception lines.
		Assert.Contains("Error: Ne postoji HANDLER za funkciju : Confetti", e.log);
		Assert.True(Active(Talk + "ButtonNext"));
		Play.NoErrors(e);
	}

	[Fact]
	public void AnAnswerTapPlaysItsResponseAndASecondTapDoesNothing()
	{
		// Chapter 2's wait is saved as 0, so the chapter is open through button 2.
		Engine e = Play.Returning(("Notify_Time_Chapter_2", "0"));
		Assert.Equal("A week later, at school.", Enter(e, 2));
		// The question's ShowChoiceser action opens the choices at once.
		Assert.Null(Next(e));
		Assert.Equal("Open", State(Talk + "Choiceser"));
		var shown = Play.Show(Talk + "Choiceser");
		Assert.Contains("Choiceser/Question/Text: \"Will you come to my game?\"", shown);
		Assert.Contains("Choiceser/Answer0/Text: \"Of course!\"", shown);
		Assert.Contains("Choiceser/Answer1/Text: \"Maybe next time.\"", shown);
		Assert.False(Active(Talk + "Choiceser/Answer2") || Active(Talk + "Choiceser/Answer3"));
		// Answer text colours differ: 0.2196, 0.5725, 0.7451 for the first and 0.7804, 0.1608,
		// 0.1608 for the second.
		Assert.Equal(new Color(0.21960784f, 0.57254905f, 0.74509805f, 1), Play.Get<Text>(Talk + "Choiceser/Answer0/Text").color);
		Assert.Equal(new Color(0.78039217f, 0.16078432f, 0.16078432f, 1), Play.Get<Text>(Talk + "Choiceser/Answer1/Text").color);

		// A double tap: the second answer, in the same frame, is not taken.
		Assert.True(e.Click(Play.Find(Talk + "Choiceser/Answer1")) && e.Click(Play.Find(Talk + "Choiceser/Answer0")));
		Assert.Equal("Oh. Okay.", Say(e));
		Assert.Equal(1, GlobalVariables.storyBook.GetCurrentAnswerIndex());
		// The picked answer turns green.
		Assert.Equal(Color.green, Play.Get<Image>(Talk + "Choiceser/Answer1").color);
		Assert.Equal("Closed", State(Talk + "Choiceser"));

		// Hugo's next question has his condition: with no condition stored, its choices open.
		Assert.Equal("Will you cheer for me?", Next(e));
		Assert.Null(Next(e));
		Assert.Equal("Open", State(Talk + "Choiceser"));
		Assert.Contains("Choiceser/Answer0/Text: \"Louder than anyone!\"", Play.Show(Talk + "Choiceser"));
		Play.NoErrors(e);
	}

	[Fact]
	public void StoryItemsOfAnotherConditionArePassedOver()
	{
		// Scene 3 of chapter 1: Ana's item, Hugo's item, then the narrator's with Ana's condition.
		foreach (var (condition, first, second) in new[]
		{
			("Hugo", "Did you like the party?", "Catch the ball!"),
			("Ana", "You came straight here, Player!", "Ana and Player warm up."),
			("", "You came straight here, Player!", "Did you like the party?"),
		})
		{
			// Starts at scene index 2, item 0, with StoryCondition appended; Hugo passes over
			// Ana's item, Ana passes over Hugo's, and an empty condition shows both actors' items
			// and passes over only the narrator's.
			Engine e = Play.Returning(At(2, 0).Append(("StoryCondition", condition)).ToArray());
			Assert.Equal(first, Enter(e, 0));
			Assert.Equal(second, Next(e));
			Play.NoErrors(e);
		}
	}

	[Fact]
	public void SceneEndGoesToTheSceneTheAnswerNamedAndChapterEndGoesHomeToTheNextChaptersWait()
	{
		// Saved at scene 0, item 2, the question item.
		Engine e = Play.Returning(At(0, 2));
		Assert.Equal("Where do we go after class?", Enter(e, 0));
		Assert.Null(Next(e));
		Assert.Equal("I need some exercise.", Answer(e, 1));
		Assert.Null(Next(e));
		// The scene's end shows Continue in place of Next.
		Assert.True(Active("Canvas/Panel/ButtonContinue") && !Active(Talk + "ButtonNext"));
		Assert.Contains("Panel/ButtonContinue/Text: \"Continue\"", Play.Show("Canvas/Panel"));

		// Answer 1 named scene_3: scene_2 is passed over.
		Assert.Equal("You came straight here, Player!", Continue(e));
		Assert.Equal("Gym", Sprite("Canvas/Panel/Image"));
		// Six more lines and a last tap end the chapter; the cover closes and MainMenu loads
		// within 2 s.
		for (int i = 0; i < 6; i++) Next(e);
		Play.Click(e, Talk + "ButtonNext");
		Assert.Equal("Closed", State("Canvas/TransitionCover"));
		Assert.True(Scenes.RunUntil(e, "MainMenu", 2));
		e.RunSeconds(1);
		// Chapter 1 is saved as finished and chapter 2 starts its wait, shown as a timer under two
		// hours.
		Assert.Equal("1", PlayerPrefs.GetString("LastChapterFinished"));
		Assert.Equal(GlobalEnum.ChapterStatus.FreeToUnlock, GlobalVariables.storyBook.listChapter[1].state);
		Assert.Contains(Play.Show(Chapters + 0), l => l.EndsWith("ChapterCompleted/Text: \"Completed\""));
		Assert.Contains(Play.Show(Chapters + 2), l => System.Text.RegularExpressions.Regex.IsMatch(l, "Slider/TextTime: \"0[01]:[0-5][0-9]:[0-5][0-9]\""));
		Play.NoErrors(e);
	}

	[Fact]
	public void TheStorysEndSetsItFinishedAndResetsIt()
	{
		Engine e = Play.Returning(("Notify_Time_Chapter_3", "0"));
		Assert.Equal("The last day of the year.", Enter(e, 3));
		Assert.Equal("What a year it was!", Next(e));
		// The end entry's last tap sets storyWasFinished and clears the progress keys and the
		// chapter waits.
		Play.Click(e, Talk + "ButtonNext");
		Assert.True(Scenes.RunUntil(e, "MainMenu", 2));
		Assert.Equal(1, PlayerPrefs.GetInt("storyWasFinished"));
		Assert.True(new[] { "currentChapter", "currentScene", "currentStoryItem", "currentLine" }.All(k => PlayerPrefs.GetInt(k) == 0));
		Assert.False(PlayerPrefs.HasKey("Notify_Time_Chapter_3") || PlayerPrefs.HasKey("LastChapterFinished"));
		Play.NoErrors(e);
	}

	[Fact]
	public void LeavingSavesAndTheChapterGoesOnFromThereOnTheNextStart()
	{
		Engine e = Play.FirstStart();
		Enter(e, 0);
		Next(e);
		Assert.Equal("First I have to pick my clothes.", Next(e));
		// Its DressUp action moved the line on without saving; going to the background saves.
		e.Pause(true);
		// The new start resumes at the line after the dress-up line.
		e = Play.Restart();
		Assert.Equal("Curly hair today, I think.", Enter(e, 0));
		Assert.Equal("Hi! I am Hugo. Nice to meet you.", Next(e));
		Play.Click(e, "Canvas/Panel/ButtonMainMenu");
		Assert.True(Scenes.RunUntil(e, "MainMenu", 3));
		Assert.True(PlayerPrefs.GetInt("currentStoryItem") == 1 && PlayerPrefs.GetInt("currentLine") == 2);
		Assert.Equal("Hi! I am Hugo. Nice to meet you.", Enter(e, 0));
		Play.NoErrors(e);

		// A start keeps the saved chapter, and going to the background in the menu saves it again.
		e = Play.Returning(("currentChapter", 1));
		// Pausing in the menu writes currentChapter again, keeping 1.
		e.Pause(true);
		Assert.Equal(1, PlayerPrefs.GetInt("currentChapter"));
	}
}
