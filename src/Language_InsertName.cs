using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ova skripa se doda na kraj meniu i odredjuje koji jos jezik treba promeniti na tom meniju. Svaki meni ima ovu skriptu.
/// LanguageBase ovde nasledjuje ovakve okrose...
/// </summary>
public class Language_InsertName : LanguageBase 
{
	public Text insertName;
	
	protected override void SetList()
	{
		Inicijalizacija();
		Debug.Log("Awake");
		// insertName must be assigned in the inspector, or TextStructure throws when it reads its
		// font.
		listTextStructura.Add(new TextStructure(insertName));
	}
	
	public override void OnLanguageChange()
	{
		SetFont();
		insertName.text = LanguageManager.insertName;
	}
}
