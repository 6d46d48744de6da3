/*
 * Turns an object tree into text lines, one for each object that has something to show. A
 * depth-first walk builds each object's path from the root's name and stops at inactive objects
 * and at menus that are not open.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What shows under an object: the texts and images of its active objects, leaving out menus
/// that are not open.
/// </summary>
public static class Screen
{
	public static List<string> Show(GameObject root)
	{
		var lines = new List<string>();
		Walk(root.transform, root.name, lines);
		return lines;
	}

	/// <summary>
	/// An inactive object or a closed Menu is skipped together with all of its children.
	/// </summary>
	static void Walk(Transform t, string path, List<string> lines)
	{
		if (!t.gameObject.activeInHierarchy) return;
		Menu menu = t.GetComponent<Menu>();
		if (menu != null && !menu.IsOpen) return;
		var parts = new List<string>();
		Text text = t.GetComponent<Text>();
		// Newlines become a literal \n and carriage returns are dropped, which keeps each entry on
		// one line. An empty text is not listed.
		if (text != null && text.enabled && text.text != string.Empty) parts.Add("\"" + text.text.Replace("\n", "\\n").Replace("\r", "") + "\"");
		Image image = t.GetComponent<Image>();
		if (image != null && image.enabled && image.sprite != null) parts.Add("[" + image.sprite.name + "]");
		RawImage raw = t.GetComponent<RawImage>();
		if (raw != null && raw.enabled && raw.texture != null) parts.Add("[" + raw.texture.name + "]");
		Button button = t.GetComponent<Button>();
		// A button is listed even without a text or image; a non-interactable one is marked
		// disabled.
		if (button != null) parts.Add(button.IsInteractable() ? "(button)" : "(button, disabled)");
		if (parts.Count > 0) lines.Add(path + ": " + string.Join(" ", parts));
		// Each child's path is its parent's path, a slash and its name, such as
		// Canvas/MenuHolder/MainMenu.
		for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), path + "/" + t.GetChild(i).name, lines);
	}
}
