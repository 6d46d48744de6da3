using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The DressUp and DressUpSwimsuit scenes, the way there from a DressUp line and back, and the
/// saved outfit in the story.
/// </summary>
public class DressUpTests
{
	const string Items = "Canvas/Items/", Model = "Canvas/Model/", Me = "Canvas/Panel/Talk/Actor_Me/";
	const string Dialog = "Canvas/PopUps/PopUpDialog/AnimationHolder/Body/";

	/// <summary>
	/// The sprites the outfit's parts show (null for a hidden part): shirt, blouse, skirt, pants,
	/// dress, left and right shoe, of the dress-up model or (with Me + "Clothes/") of Actor_Me.
	/// </summary>
	static string[] Outfit(string at = Model)
	{
		return new[] { "Shirt", "Blouse", "Skirt", "Pants", "Dress", "ShoeLeft", "ShoeRight" }.Select(p =>
		{
			Image image = Play.Get<Image>(at + p);
			return image.enabled && image.sprite != null ? image.sprite.name : null;
		}).ToArray();
	}

	/// <summary>
	/// Loads a dress-up scene from the main menu, with the saved outfit given, if any.
	/// </summary>
	static Engine Open(Engine e, string scene, string saved = null)
	{
		if (saved != null) PlayerPrefs.SetString("actor_decor_Me", saved);
		Application.LoadLevel(scene);
		Assert.True(Scenes.RunUntil(e, scene));
		return e;
	}

	static void Done(Engine e, string answer)
	{
		Play.Click(e, "Canvas/ButtonDone");
		e.RunSeconds(0.5f);
		Play.Click(e, Dialog + "ButtonsHolder/Button" + answer);
	}

	/// <summary>
	/// A tap on chapter 1 in the main menu, and the line the story shows first.
	/// </summary>
	static string Chapter1(Engine e)
	{
		Play.Click(e, "Canvas/MenuHolder/MainMenu/ChapterSelection/Holder/#0");
		Assert.True(Scenes.RunUntil(e, "scene_0", 5));
		return Line(e);
	}

	/// <summary>
	/// A start on the saved data with the story saved at a line of chapter 1 (scene index, story
	/// item, line) and the background shown there, and the line chapter 1 shows first.
	/// </summary>
	static string StartAt(out Engine e, int scene, int item, int line)
	{
		PlayerPrefs.SetString("bgTexName", new[] { "Classroom", "Bedroom", "Gym" }[scene]);
		PlayerPrefs.SetInt("currentScene", scene);
		PlayerPrefs.SetInt("currentStoryItem", item);
		PlayerPrefs.SetInt("currentLine", line);
		PlayerPrefs.Save();
		e = Play.Restart();
		return Chapter1(e);
	}

	/// <summary>
	/// The line in the text box, typed to its end.
	/// </summary>
	static string Line(Engine e)
	{
		e.RunSeconds(1);
		if (Play.Find("Canvas/Panel/Talk/ButtonEOL") != null) Play.Click(e, "Canvas/Panel/Talk/ButtonEOL");
		return Object.FindObjectOfType<TextBox>().transform.Find("Text").GetComponent<Text>().text.Replace(" \n", " ").Replace("\n", " ");
	}

	static string Next(Engine e)
	{
		Play.Click(e, "Canvas/Panel/Talk/ButtonNext");
		return Line(e);
	}


	[Fact]
	public void TheTapAfterADressUpLineClosesTheCoverAndLoadsTheDressUpSceneTwoSecondsLater()
	{
		Engine e = Play.FirstStart();
		Assert.Equal("The first day of college begins.", Chapter1(e));
		Next(e);
		Assert.Equal("First I have to pick my clothes.", Next(e));
		Play.Click(e, "Canvas/Panel/Talk/ButtonNext");
		Assert.Equal("Closed", Play.Get<Animator>("Canvas/TransitionCover").CurrentState);
		e.RunSeconds(1.9f);
		Assert.Equal("scene_0", e.SceneName);
		e.RunSeconds(0.2f);
		Assert.Equal("DressUp", e.SceneName);
		e.RunFrames(2);
		Assert.Equal("Open", Play.Get<Animator>("Canvas/TransitionCover").CurrentState);
		Play.NoErrors(e);

		Assert.Equal("A pool party? I need a swimsuit!", StartAt(out e, 1, 1, 0));
		Play.Click(e, "Canvas/Panel/Talk/ButtonNext");
		e.RunSeconds(2.1f);
		Assert.Equal("DressUpSwimsuit", e.SceneName);
		Play.NoErrors(e);
	}

	[Fact]
	public void DressUpPutsTheSavedOutfitOnWithoutTheEffectInTheChosenLanguage()
	{
		Engine e = Play.FirstStart();
		e.RunSeconds(1);
		Play.Click(e, "Canvas/MenuHolder/StartLanguage/Languages/_srb");
		Open(e, "DressUp", "Shirts#Shirts_1|_#_|Skirts#Skirts_0|_#_|_#_|Shoes#Shoes_2");

		Assert.Equal(new[] { "Shirts_1", null, "Skirts_0", null, null, "Shoes_2", "Shoes_3" }, Outfit());
		Assert.Equal(0, Play.Get<ParticleSystem>(Model + "ChangeClothesParticle").playCount);
		Play.Click(e, "Canvas/ButtonDone");
		e.RunSeconds(0.5f);
		Assert.Contains(Dialog + "HeaderHolder/TextHeader: \"Наставити?\"", Play.Show("Canvas"));
		Assert.Contains(Dialog + "ButtonsHolder/ButtonYes/Text: \"Да\"", Play.Show("Canvas"));
		Assert.Equal("Нема доступног видеа!", Play.Get<Text>("Canvas/PopUps/PopUpMessage/AnimationHolder/Body/ContentHolder/TextBG/TextMessage").text);

		// The swimsuit scene keeps the saved clothes off.
		Open(e, "DressUpSwimsuit");
		Assert.All(Outfit(), Assert.Null);
		Play.NoErrors(e);
	}

	[Fact]
	public void EachItemDressesTheModelAndIsRecordedClearingWhatItExcludes()
	{
		Engine e = Open(Play.FirstStart(), "DressUp");
		Play.Click(e, Items + "Shirts/Shirts_2");
		Play.Click(e, Items + "Skirts/Skirts_1");
		Play.Click(e, Items + "Shoes/Shoes_2");
		Assert.Equal(new[] { "Shirts_2", null, "Skirts_1", null, null, "Shoes_2", "Shoes_3" }, Outfit());
		Assert.NotEqual(0, Play.Get<ParticleSystem>(Model + "ChangeClothesParticle").playCount);

		// A blouse, then a dress, each takes the place of the one before it.
		Play.Click(e, Items + "Blouses1/Blouses1_3");
		Assert.Equal(new[] { null, "Blouses1_3" }, Outfit().Take(2));
		Play.Click(e, Items + "Dresses/Dresses_1");
		Assert.Equal(new[] { null, null, "Skirts_1", null, "Dresses_1" }, Outfit().Take(5));
		Done(e, "Yes");
		Assert.Equal("_#_|_#_|Skirts#Skirts_1|_#_|Dresses#Dresses_1|Shoes#Shoes_2", PlayerPrefs.GetString("actor_decor_Me"));
		Play.NoErrors(e);
	}

	[Fact]
	public void ALockedItemIsWornAfterItsVideoAndNoVideoSaysSo()
	{
		Engine e = Open(Play.FirstStart(), "DressUp");
		string item = Items + "Dresses/" + DressUpScenes.LockedItem;
		Assert.False(e.Click(Play.Find(item)));

		// The phone has no video.
		e.SendMessageNextFrame("ZenvirixCMS", "VideoRewardStatus", "NotReady#5");
		e.RunSeconds(0.5f);
		Assert.Contains("Canvas/PopUps/PopUpMessage/AnimationHolder/Body/ContentHolder/TextBG/TextMessage: \"No Video Available!\"", Play.Show("Canvas"));
		Assert.Null(Outfit()[4]);

		Play.Click(e, item + "/LockedItem");
		e.RunSeconds(0.5f);
		Assert.Contains("ShowVideoReward(5)", AndroidJavaObject.Calls);
		Assert.Equal(DressUpScenes.LockedItem, Outfit()[4]);
		Assert.Null(Play.Find(item + "/LockedItem"));
		Play.Click(e, Items + "Shirts/Shirts_0");
		Play.Click(e, item);
		Done(e, "Yes");
		Assert.Equal("_#_|_#_|_#_|_#_|Dresses#" + DressUpScenes.LockedItem + "|_#_", PlayerPrefs.GetString("actor_decor_Me"));
		Play.NoErrors(e);
	}

	[Fact]
	public void YesSavesTheOutfitAndTheStoryGoesOnWithMeWearingItAndNoSavesNothing()
	{
		Engine e = Play.FirstStart();
		Chapter1(e);
		Next(e);
		Next(e);
		Play.Click(e, "Canvas/Panel/Talk/ButtonNext");
		Assert.True(Scenes.RunUntil(e, "DressUp", 3));
		Play.Click(e, Items + "Shirts/Shirts_4");
		Play.Click(e, Items + "Skirts/Skirts_0");
		Done(e, "No");
		e.RunSeconds(1.5f);
		Assert.DoesNotContain(Play.Show("Canvas"), l => l.Contains("PopUpDialog"));
		Assert.False(PlayerPrefs.HasKey("actor_decor_Me"));

		Play.Click(e, Items + "Shoes/Shoes_0");
		Done(e, "Yes");
		Assert.Equal("Shirts#Shirts_4|_#_|Skirts#Skirts_0|_#_|_#_|Shoes#Shoes_0", PlayerPrefs.GetString("actor_decor_Me"));
		Assert.Contains("ShowInterstitial(2)", AndroidJavaObject.Calls);
		Assert.Equal("Closed", Play.Get<Animator>("Canvas/TransitionCover").CurrentState);
		Assert.True(Scenes.RunUntil(e, "scene_0", 3));
		Assert.Equal("Curly hair today, I think.", Line(e));
		Assert.Equal(new[] { "Shirts_4", null, "Skirts_0", null, null, "Shoes_0", "Shoes_1" }, Outfit(Me + "Clothes/"));
		Play.NoErrors(e);
	}

	[Fact]
	public void TheSavedOutfitShowsAfterARestartAndOnResetClothesButASavedSkinWins()
	{
		Play.FirstStart();
		PlayerPrefs.SetString("actor_decor_Me", "_#_|Blouses#Blouses_0|Skirts#Skirts_0|_#_|_#_|Shoes#Shoes_2");
		Assert.Equal("Late at night, Player comes home.", StartAt(out Engine e, 1, 2, 0));
		Assert.Equal(new[] { null, "Blouses_0", "Skirts_0", null, null, "Shoes_2", "Shoes_3" }, Outfit(Me + "Clothes/"));
		Assert.Equal("Me_Empty", Play.Get<Image>(Me + "Body").sprite.name);

		// The reset outfit takes the blouse and skirt off, and the clothes after it every layer.
		Assert.Equal("Back to my shirt and shorts.", Next(e));
		Assert.Equal(new[] { "Shirts_0", null, null, "JeansShorts_0", null, "Shoes_2", "Shoes_3" }, Outfit(Me + "Clothes/"));
		Assert.Equal("Shirts#Shirts_0|_#_|_#_|JeansShorts#JeansShorts_0|_#_|Shoes#Shoes_2", PlayerPrefs.GetString("actor_decor_Me"));
		Assert.Equal("Tomorrow I will wear something casual.", Next(e));
		Assert.All(Outfit(Me + "Clothes/"), Assert.Null);
		Play.NoErrors(e);

		// The SetSkin line of scene 3, then a start before the ResetClothes line again: the saved
		// skin's body, not the outfit's.
		PlayerPrefs.SetString("StoryCondition", "Hugo");
		Assert.Equal("Got it!", StartAt(out e, 2, 3, 1));
		Assert.Equal("Late at night, Player comes home.", StartAt(out e, 1, 2, 0));
		Assert.Equal("Me_Skin_1", Play.Get<Image>(Me + "Body").sprite.name);
		Play.NoErrors(e);
	}

	[Fact]
	public void TheOldOutfitIsRenamedOnceAtTheNextStart()
	{
		Play.FirstStart();
		PlayerPrefs.DeleteKey("_dressUpDataVersion");
		PlayerPrefs.SetString("actor_decor_Me", "Shirts#Shirts_2|Jackets#Jackets_6|_#_|_#_|_#_|Shoes#Shoes_0");
		PlayerPrefs.Save();

		Engine e = Open(Play.Restart(), "DressUp");
		Assert.Equal("Shirts#Shirts_5|Blouses1#Blouses1_0|_#_|_#_|_#_|Shoes#Shoes_0", PlayerPrefs.GetString("actor_decor_Me"));
		Assert.Equal(new[] { null, "Blouses1_0" }, Outfit().Take(2));
		Play.NoErrors(e);

		PlayerPrefs.SetString("actor_decor_Me", "Shirts#Shirts_2|_#_|_#_|_#_|_#_|_#_");
		PlayerPrefs.Save();
		e = Play.Restart();
		Assert.Equal("Shirts#Shirts_2|_#_|_#_|_#_|_#_|_#_", PlayerPrefs.GetString("actor_decor_Me"));
		Play.NoErrors(e);
	}
}
