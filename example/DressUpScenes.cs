using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The DressUp and DressUpSwimsuit scenes: the model, an item button for each sprite of the
/// sheets under Texture/DressUp (right shoes, the odd numbers, go on with their left one), the
/// done button, the save dialog, the message pop-up and the cover, whose closing goes back to
/// scene_0.
/// </summary>
public static class DressUpScenes
{
	public const string Sheets = "Texture/DressUp/";

	/// <summary>
	/// The item sheets of each scene with their category, and the locked item. Only DressUp has
	/// one: ZenvirixCMS hands a video's reward on in DressUp alone.
	/// </summary>
	static readonly string[,] DressUpItems = { { "Shirts", "shirt" }, { "Blouses1", "blouse" }, { "Skirts", "skirt" }, { "JeansShorts", "pants" }, { "Dresses", "dress" }, { "Shoes", "shoes" } };
	static readonly string[,] SwimsuitItems = { { "Shirts", "shirt" }, { "Blouses1", "blouse" }, { "Skirts", "skirt" }, { "JeansShorts", "pants" }, { "Swimsuits", "dress" }, { "Shoes", "shoes" } };
	public const string LockedItem = "Dresses_2";

	public static void Build()
	{
		bool swimsuit = Application.loadedLevelName == "DressUpSwimsuit";
		GameObject canvas = new GameObject("Canvas");
		// DressUpController first: its Start looks the pop-ups up before MenuManager's Start
		// hides them.
		DressUpController controller = canvas.Add<DressUpController>();
		MenuManager menuManager = canvas.Add<MenuManager>();
		// Opens the cover when the scene starts.
		canvas.Add<ScenaControler>();
		menuManager.nativeAdHolders = new GameObject[0];
		Kit.MainCamera();

		Kit.Picture(canvas, "Background", Kit.Blank(swimsuit ? "DressUpBeach" : "DressUpRoom"));
		controller.actorModel = Model(canvas);

		GameObject items = Kit.At(canvas, "Items");
		string[,] sheets = swimsuit ? SwimsuitItems : DressUpItems;
		for (int i = 0; i < sheets.GetLength(0); i++)
		{
			GameObject holder = Kit.At(items, sheets[i, 0]);
			foreach (Sprite sprite in Resources.LoadAll<Sprite>(Sheets + sheets[i, 0]))
			{
				if (sheets[i, 1] == "shoes" && int.Parse(sprite.name.Split('_')[1]) % 2 == 1) continue;
				Item(holder, sprite, sheets[i, 1], controller, !swimsuit && sprite.name == LockedItem);
			}
		}
		Kit.Tap(canvas, "ButtonDone", "Done", controller.OnSaveSettings);

		Menu dialog = Kit.PopUp(canvas, "PopUps/PopUpDialog", () => menuManager);
		GameObject body = Kit.At(dialog.gameObject, "AnimationHolder/Body");
		Kit.Label(body, "HeaderHolder/TextHeader");
		Kit.Label(body, "ContentHolder/TextBG/TextDialog");
		Kit.Tap(body, "ButtonsHolder/ButtonYes", string.Empty, () =>
		{
			controller.SetFinishDialogResult(true);
			menuManager.ClosePopUpMenu(dialog.gameObject);
		});
		Kit.Tap(body, "ButtonsHolder/ButtonNo", string.Empty, () =>
		{
			controller.SetFinishDialogResult(false);
			menuManager.ClosePopUpMenu(dialog.gameObject);
		});
		Menu message = Kit.PopUp(canvas, "PopUps/PopUpMessage", () => menuManager);
		Kit.Label(message.gameObject, "AnimationHolder/Body/HeaderHolder/TextHeader");
		Kit.Label(message.gameObject, "AnimationHolder/Body/ContentHolder/TextBG/TextMessage");
		menuManager.disabledObjects = new[] { dialog.gameObject, message.gameObject };

		// The cover's closing ends by going back to the story.
		GameObject cover = Kit.At(canvas, "TransitionCover");
		cover.Add<Animator>().OnEnter("Closed", 1f, "GoToNextScene");
		cover.Add<AnimationEventController>();
	}

	/// <summary>
	/// The model: a body and the part images DressUpLogic dresses, hidden until worn, and the
	/// change effect.
	/// </summary>
	static DressUpLogic Model(GameObject canvas)
	{
		GameObject model = Kit.At(canvas, "Model");
		Kit.Picture(model, "Body", Kit.Blank("DressUpBody"));
		DressUpLogic logic = model.Add<DressUpLogic>();
		logic.Character = new CharacterStruct
		{
			pants = Part(model, "Pants"),
			skirt = Part(model, "Skirt"),
			shirt = Part(model, "Shirt"),
			blouse = Part(model, "Blouse"),
			dress = Part(model, "Dress"),
			shoeLeft = Part(model, "ShoeLeft"),
			shoeRight = Part(model, "ShoeRight"),
		};
		logic.changeClothesParticle = Kit.At(model, "ChangeClothesParticle").Add<ParticleSystem>();
		return logic;
	}

	static Image Part(GameObject model, string name)
	{
		Image part = Kit.Picture(model, name);
		part.enabled = false;
		return part;
	}

	/// <summary>
	/// An item button holding its sprite: a tap dresses the model and records the pick. A locked
	/// one cannot be tapped under its lock until the lock's video reward applies it.
	/// </summary>
	static void Item(GameObject holder, Sprite sprite, string category, DressUpController controller, bool locked)
	{
		Button button = Kit.Tap(holder, sprite.name, null);
		button.image.sprite = sprite;
		button.onClick.AddListener(() =>
		{
			Wear(controller.actorModel, button.image.sprite, category);
			controller.SetActorData(button.gameObject, category);
			button.interactable = true;
		});
		if (!locked) return;
		button.interactable = false;
		GameObject lockIcon = Kit.Tap(button.gameObject, "LockedItem", null).gameObject;
		lockIcon.GetComponent<Image>().sprite = Kit.Blank("Lock");
		lockIcon.GetComponent<Button>().onClick.AddListener(() => controller.OnLockedItemClick(lockIcon));
	}

	static void Wear(DressUpLogic model, Sprite sprite, string category)
	{
		switch (category)
		{
			case "shirt": model.ChangeShirt(sprite); break;
			case "blouse": model.ChangeBlouse(sprite); break;
			case "skirt": model.ChangeSkirt(sprite); break;
			case "pants": model.ChangePants(sprite); break;
			case "dress": model.ChangeDress(sprite); break;
			case "shoes":
				model.ChangeLeftShoe(sprite);
				string right = sprite.name.Split('_')[0] + "_" + (int.Parse(sprite.name.Split('_')[1]) + 1);
				model.ChangeRightShoe(GlobalVariables.GetSpriteByName(right, Sheets + sprite.texture.name));
				break;
		}
	}
}
