using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ova skripa se doda na kraj meniu i odredjuje koji jos jezik treba promeniti na tom meniju. Svaki meni ima ovu skriptu.
/// LanguageBase ovde nasledjuje ovakve okrose...
/// </summary>
public class Language_PopUpShare : LanguageBase 
{
	public Text btnShare;
	
	protected override void SetList()
	{
		Inicijalizacija();
		listTextStructura.Add(new TextStructure(btnShare));
	}
	
	/// <summary>
	/// Only the font of btnShare changes here; its text is never replaced.
	/// </summary>
	public override void OnLanguageChange()
	{
		SetFont();
	}
}
