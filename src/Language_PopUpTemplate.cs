using UnityEngine;

/// <summary>
/// Ova skripa se doda na kraj meniu i odredjuje koji jos jezik treba promeniti na tom meniju. Svaki meni ima ovu skriptu.
/// LanguageBase ovde nasledjuje ovakve okrose...
/// </summary>
public class Language_PopUpTemplate : LanguageBase 
{
	/// <summary>
	/// The list stays empty, so a language change has no visible effect on this menu.
	/// </summary>
	protected override void SetList()
	{
		Inicijalizacija();
	}
	
	public override void OnLanguageChange()
	{
		SetFont();
	}
}
