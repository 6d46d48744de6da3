using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Small helpers the scene builders use to make objects by path, with their components.
/// </summary>
public static class Kit
{
	public static readonly Font RegularFont = new Font("Regular");
	public static readonly Font FallbackFont = new Font("Fallback");

	/// <summary>
	/// The object at the path under the parent (a root when parent is null), made where missing.
	/// </summary>
	public static GameObject At(Transform parent, string path)
	{
		GameObject go = null;
		foreach (string part in path.Split('/'))
		{
			Transform found = parent == null ? null : parent.Find(part);
			go = found != null ? found.gameObject : new GameObject(part);
			if (found == null && parent != null) go.transform.SetParent(parent, false);
			parent = go.transform;
		}
		return go;
	}

	public static GameObject At(GameObject parent, string path)
	{
		return At(parent == null ? null : parent.transform, path);
	}

	public static T Add<T>(this GameObject go) where T : Component
	{
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	public static GameObject Inactive(this GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	public static Sprite Blank(string name)
	{
		return new Sprite { name = name };
	}

	public static Text Label(GameObject parent, string path, string text = "")
	{
		Text t = At(parent, path).Add<Text>();
		t.text = text;
		t.font = RegularFont;
		return t;
	}

	public static Image Picture(GameObject parent, string path, Sprite sprite = null)
	{
		Image image = At(parent, path).Add<Image>();
		image.sprite = sprite;
		return image;
	}

	/// <summary>
	/// A button (an Image and a Button) with its listeners, and a child Text when a label is given.
	/// </summary>
	public static Button Tap(GameObject parent, string path, string label, params UnityAction[] onClick)
	{
		GameObject go = At(parent, path);
		go.Add<Image>();
		Button button = go.Add<Button>();
		if (label != null) Label(go, "Text", label);
		foreach (UnityAction a in onClick) button.onClick.AddListener(a);
		return button;
	}

	/// <summary>
	/// A menu: an Animator whose closing ends by calling Menu.ResetObject, a CanvasGroup and Menu.
	/// </summary>
	public static Menu Menu(GameObject parent, string path)
	{
		GameObject go = At(parent, path);
		go.Add<Animator>().OnEnter("Closed", 0.5f, "ResetObject");
		go.Add<CanvasGroup>();
		return go.Add<Menu>();
	}

	/// <summary>
	/// A pop-up with the AnimationHolder/Body layout the scripts look up, and a close button.
	/// </summary>
	public static Menu PopUp(GameObject parent, string path, Func<MenuManager> menuManager)
	{
		Menu menu = Menu(parent, path);
		Tap(menu.gameObject, "AnimationHolder/Body/ButtonClose", "X", () => menuManager().ClosePopUpMenu(menu.gameObject));
		return menu;
	}

	public static Camera MainCamera()
	{
		GameObject go = new GameObject("Main Camera");
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0, 0, -10);
		return go.Add<Camera>();
	}
}
