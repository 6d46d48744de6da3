/*
 * Wraps a UI Text and keeps its starting font, so SetFont can always ask LanguageManager for a
 * substitute based on that font.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextStructure
{
	public Text textGUI;
	public Font fontStart;
	
	public TextStructure(Text txt)
	{
		textGUI = txt;
		fontStart = textGUI.font;
	}
	
	public void SetFont()
	{
		textGUI.font = LanguageManager.Instance.GetFont(fontStart);
	}
}
