using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ova skripa se doda na kraj meniu i odredjuje koji jos jezik treba promeniti na tom meniju. Svaki meni ima ovu skriptu.
/// LanguageBase ovde nasledjuje ovakve okrose...
/// </summary>
public class Language_MainMenu : LanguageBase 
{
	public Text removeAds, restore;
	
	protected override void SetList()
	{
		Inicijalizacija();
		Debug.Log("Awake");
		// Both Text fields must be assigned before the first language change.
		listTextStructura.Add(new TextStructure(removeAds));
		listTextStructura.Add(new TextStructure(restore));
	}
	
	public override void OnLanguageChange()
	{
		SetFont();
		removeAds.text = LanguageManager.removeAds;
		restore.text = LanguageManager.restore;
	}
}
