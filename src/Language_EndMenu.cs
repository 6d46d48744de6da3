using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ova skripa se doda na kraj meniu i odredjuje koji jos jezik treba promeniti na tom meniju. Svaki meni ima ovu skriptu. 
/// LanguageBase ovde nasledjuje ovakve okrose...
/// </summary>
public class Language_EndMenu : LanguageBase 
{
    public Text moreGames;

    /// <summary>
    /// Called from SetFont the first time the list is null; moreGames must be assigned before that.
    /// </summary>
    protected override void SetList()
    {
        Inicijalizacija();
        Debug.Log("Awake");
        listTextStructura.Add(new TextStructure(moreGames));
    }

    public override void OnLanguageChange()
    {
        // The font is set before the text so the new string is never drawn with the old language's
        // font.
        SetFont();
        moreGames.text = LanguageManager.moreGames;
    }
}
