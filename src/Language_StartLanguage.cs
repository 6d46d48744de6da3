using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ova skripa se doda na kraj meniu i odredjuje koji jos jezik treba promeniti na tom meniju. Svaki meni ima ovu skriptu.
/// LanguageBase ovde nasledjuje ovakve okrose...
/// </summary>
public class Language_StartLanguage : LanguageBase 
{
	public Text chooseLanguage;
	
	protected override void SetList()
	{
		Inicijalizacija();
		Debug.Log("Awake");
		listTextStructura.Add(new TextStructure(chooseLanguage));
	}
	
	public override void OnLanguageChange()
	{
		SetFont();
		// chooseLanguage must be assigned in the inspector.
		chooseLanguage.text = LanguageManager.chooseLanguage;
	}
}
