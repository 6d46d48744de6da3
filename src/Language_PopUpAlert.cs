using UnityEngine;

/// <summary>
/// Ova skripa se doda na kraj meniu i odredjuje koji jos jezik treba promeniti na tom meniju. Svaki meni ima ovu skriptu.
/// LanguageBase ovde nasledjuje ovakve okrose...
/// </summary>
public class Language_PopUpAlert : LanguageBase 
{
	/// <summary>
	/// There are no texts here, so the list stays empty and SetFont does nothing.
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
