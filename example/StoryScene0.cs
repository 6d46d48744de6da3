using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// scene_0, where every story scene is played: the story scripts on Aplikacija, the background,
/// the actors of the story book under Canvas/Panel/Talk, the text box and its buttons, the
/// choices, the props the story actions move, the native ad panels and the transition cover.
/// Actors, the text box and the choices are menus here, so the screen leaves them out while closed.
/// </summary>
public static class StoryScene0
{
	/// <summary>
	/// The delays of the animations' events: an actor coming in, the text box opening, the cover closing.
	/// </summary>
	const float ActorIn = 0.3f, BoxOpen = 0.2f, CoverClose = 1f;

	public static void Build()
	{
		GameObject aplikacija = new GameObject("Aplikacija");
		StoryManager story = aplikacija.Add<StoryManager>();
		aplikacija.Add<ActorManager>();
		aplikacija.Add<ActionManager>();
		Aplikacija app = aplikacija.Add<Aplikacija>();
		new GameObject("AplikacijaMenu").Add<EscapeButton>();
		Kit.MainCamera();

		GameObject canvas = new GameObject("Canvas");
		canvas.Add<AudioSource>();
		MenuManager menuManager = canvas.Add<MenuManager>();
		menuManager.disabledObjects = new GameObject[0];
		menuManager.nativeAdHolders = new GameObject[0];
		ScenaControler scena = canvas.Add<ScenaControler>();
		BackgroundDecorator background = canvas.Add<BackgroundDecorator>();
		GameObject panel = Kit.At(canvas, "Panel");
		panel.Add<AudioSource>();

		Image backgroundImage = Kit.Picture(panel, "Image");
		backgroundImage.gameObject.Add<Animator>().OnTrigger("goCenter", "Center").OnTrigger("goLeftCenter", "CenterToLeft").OnTrigger("goRightCenter", "CenterToRight");
		background.backgroundImage = backgroundImage.gameObject;
		BuildNativeAds(panel, background);

		GameObject talk = Kit.At(panel, "Talk");
		BuildActors(talk);

		// The text box, with the buttons beside it that show a line whole and go on.
		GameObject box = Kit.At(talk, "TextBox");
		Shown(box).OnEnter("Open", BoxOpen, "AnimScaleFinish");
		TextBox textBox = box.Add<TextBox>();
		Kit.Label(box, "Text");
		Kit.Picture(box, "Shadow");
		Kit.Picture(box, "SideR");
		Kit.Picture(box, "SideR/SideL");
		Kit.Picture(box, "Paper");
		Kit.Tap(talk, "ButtonEOL", null, () => textBox.EndOfLine());
		Kit.Tap(talk, "ButtonNext", "Next", () => textBox.Next(), app.SoundNext);

		// The choices: the question and four answers, and the dark cover behind them.
		((RectTransform)Kit.Picture(talk, "BlackCoverChoiceser").transform).anchoredPosition = new Vector2(0, 3000);
		GameObject choiceser = Kit.At(talk, "Choiceser");
		Shown(choiceser);
		story.choiceser = choiceser;
		story.choiceQuestionTextBox = Kit.Label(choiceser, "Question/Text");
		story.listBtnAnswers = new List<GameObject>();
		for (int i = 0; i < 4; i++)
		{
			GameObject answer = Kit.Tap(choiceser, "Answer" + i, "Answer" + i, app.SoundChoiceser).gameObject;
			answer.GetComponent<Button>().onClick.AddListener(() => story.ChoseAnswer(answer));
			story.listBtnAnswers.Add(answer);
		}

		// The props the story actions move; GameObject.Find finds them only while they are active.
		Kit.At(talk, "BasketballMoving/Ball").Add<Animator>().OnTrigger("Fly", "Fly").OnTrigger("Catch", "Catch");
		Kit.Picture(talk, "PaperFlaying/Paper");
		Kit.Picture(talk, "FoundPhoto/Photo");

		Kit.Tap(panel, "ButtonMainMenu", "Home", scena.GoToHome, app.SoundClick);
		story.continueButton = Kit.Tap(panel, "ButtonContinue", "Continue", scena.GoToNextScene, app.SoundClick);

		// The texts the scenes' pictures carry: a note, a test question and a bench.
		GameObject props = Kit.At(panel, "Props");
		story.noteText = Kit.Label(props, "Note/Text");
		story.testQuestionText = Kit.Label(props, "TestQuestion/Text");
		story.benchText = Kit.Label(props, "Bench/Text");
		props.Inactive();

		// The cover opens when the scene starts (ScenaControler.Start); once closed, it goes on.
		GameObject cover = Kit.At(canvas, "TransitionCover");
		cover.Add<Animator>().OnEnter("Closed", CoverClose, "GoToNextScene");
		cover.Add<AnimationEventController>();
	}

	/// <summary>
	/// An Animator whose IsOpen opens and closes the object, and a Menu, so that the screen shows
	/// the object only while it is open.
	/// </summary>
	static Animator Shown(GameObject go)
	{
		Animator animator = go.Add<Animator>();
		go.Add<CanvasGroup>();
		go.Add<Menu>();
		return animator;
	}

	/// <summary>
	/// One Actor_&lt;name&gt; for each actor of the story book, with the children the scripts find on
	/// it, by kind: the player (ActorDecorator), the narrators (microphone, clock, phone) and the
	/// others (a body and an emotion sprite of the actor's texture sheet).
	/// </summary>
	static void BuildActors(GameObject talk)
	{
		foreach (XElement actor in XElement.Parse(Resources.Load("XML/StoryBook").ToString()).Elements("actor"))
		{
			string name = actor.Attribute("name").Value;
			GameObject go = Kit.At(talk, "Actor_" + name);
			// The side decides where the background pans (ActorManager.BackgroundSet).
			go.tag = name.StartsWith("Narator") || name == "Single" ? "Center" : name == "Ana" ? "Left" : "Right";
			Shown(go).OnEnter("Open", ActorIn, name == "Me" ? "ActorFinishLeftToRigh" : "ActorFinishRightToLeft");
			go.Add<AnimationEventController>();
			Kit.At(go, "HolderTexBox/PositionTexBox");
			if (name == "Me") BuildMe(go);
			else if (name == "Narator") Kit.At(go, "HolderTexBox/Image/Shadow/Mic").Add<Animator>();
			else if (name == "Narator_Clock")
			{
				GameObject clock = Kit.At(go, "HolderTexBox/Image/Shadow/Clock");
				clock.Add<Animator>();
				Kit.Picture(clock, "mala");
				Kit.Picture(clock, "velika");
			}
			else if (name == "Narator_Phone") BuildPhone(go);
			else
			{
				Kit.Picture(go, "Telo", GlobalVariables.GetSpriteByName(name + "_Default", "Texture/girl_texture"));
				Kit.Picture(go, "emotion").enabled = false;
				Kit.At(go, "HolderTexBox/Cloud").Add<Animator>();
				if (name == "Ana") Kit.At(go, "Money").Add<ParticleSystem>();
			}
		}
	}

	static void BuildMe(GameObject go)
	{
		Sprite[] sheet = Resources.LoadAll<Sprite>("Texture/girl_texture");
		System.Func<string, Sprite> s = n => sheet.FirstOrDefault(x => x.name == "Me_" + n);
		ActorDecorator me = go.Add<ActorDecorator>();
		me.body = Kit.Picture(go, "Body", s("Default")).gameObject;
		Image Layer(string n)
		{
			Image image = Kit.Picture(go, "Clothes/" + n);
			image.enabled = false;
			return image;
		}
		me.Character = new CharacterStruct
		{
			pants = Layer("Pants"), dress = Layer("Dress"), shirt = Layer("Shirt"), skirt = Layer("Skirt"),
			blouse = Layer("Blouse"), shoeLeft = Layer("ShoeLeft"), shoeRight = Layer("ShoeRight")
		};
		me.emotion = Kit.Picture(go, "Emotion", s("Neutral")).gameObject;
		me.hairFront = Kit.At(go, "HairFront");
		foreach (string style in new[] { "Straight", "Curly", "Ponytail" }) Kit.Picture(me.hairFront, style, s("Hair_" + style));
		Kit.At(go, "HolderTexBox/Cloud").Add<Animator>();
		me.emotionNeutral = s("Neutral");
		me.emotionJoy = s("Joy");
		me.emotionSurprise = s("Surprise");
		me.emotionContempt = s("Contempt");
		me.emotionSadness = s("Sadness");
		me.emotionAnger = s("Anger");
		me.emotionKiss = s("Kiss");
		me.bodyDefault = s("Default");
		me.bodyCasual = s("Casual");
		me.bodyRomantic = s("Romantic");
		me.bodySporty = s("Sporty");
		me.bodyEmpty = s("Empty");
		me.skins = new[] { s("Skin_0"), s("Skin_1"), s("Skin_2") };
	}

	/// <summary>
	/// The phone: its animation, a photo and a message with the caller's icon.
	/// </summary>
	static void BuildPhone(GameObject go)
	{
		PhoneDecorator phone = go.Add<PhoneDecorator>();
		GameObject screen = Kit.At(go, "Phone");
		screen.Add<Animator>();
		phone.photo = Kit.At(screen, "Photo");
		phone.photo.Add<RawImage>();
		phone.message = Kit.At(screen, "Message");
		phone.callerImage = Kit.Picture(phone.message, "Caller");
		phone.msgText = Kit.Label(phone.message, "Text");
		phone.actorMap = new[] { "Hugo", "Ana" }.Select(n => new NameIconMapping { actorName = n, image = Kit.Blank("Caller_" + n) }).ToArray();
		phone.photo.Inactive();
	}

	/// <summary>
	/// One narrator ad panel for each background of XML/DecorationMap, in its order, and the panel
	/// under the actors' lines.
	/// </summary>
	static void BuildNativeAds(GameObject panel, BackgroundDecorator background)
	{
		GameObject holder = Kit.At(panel, "NativeAdsHolder");
		NativeAdDecorator decorator = holder.Add<NativeAdDecorator>();
		decorator.backgroundDecorator = background;
		XElement map = XElement.Parse(Resources.Load("XML/DecorationMap").ToString());
		decorator.nativeAdHolders = map.Element("decorationMap").Elements("element").Select(e => AdPanel(holder, "NativeAd_" + e.Value)).ToArray();
		decorator.actorsNativeAd = AdPanel(holder, "ActorNativeAd");
	}

	static GameObject AdPanel(GameObject parent, string name)
	{
		GameObject go = Kit.At(parent, name);
		FacebookNativeAd ad = go.Add<FacebookNativeAd>();
		ad.placementID = "story_" + name;
		ad.title = Kit.Label(go, "Ad/Title");
		ad.callToActionButton = Kit.Tap(go, "Ad/ButtonCallToAction", null);
		ad.callToAction = Kit.Label(ad.callToActionButton.gameObject, "Text");
		ad.iconImage = Kit.Picture(go, "Ad/Icon");
		ad.coverImage = Kit.Picture(go, "Ad/Cover");
		Kit.At(go, "Ad").Inactive();
		return go.Inactive();
	}
}
