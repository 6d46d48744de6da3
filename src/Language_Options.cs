using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ova skripa se doda na kraj meniu i odredjuje koji jos jezik treba promeniti na tom meniju. Svaki meni ima ovu skriptu.
/// LanguageBase ovde nasledjuje ovakve okrose...
/// </summary>
public class Language_Options : LanguageBase 
{
	/// <summary>
	/// The single sound label shows either soundOn or soundOff, depending on SoundManager.soundOn.
	/// </summary>
	public Text languages, rate, setName, sound;

	protected override void SetList()
	{
		Inicijalizacija();
		listTextStructura.Add(new TextStructure(languages));
		listTextStructura.Add(new TextStructure(rate));
		listTextStructura.Add(new TextStructure(setName ));
		listTextStructura.Add(new TextStructure(sound ));
	}
	
	public override void OnLanguageChange()
	{
		SetFont();
		languages.text	= LanguageManager.languages;
		rate.text		= LanguageManager.rate;
		setName.text	= LanguageManager.setName;
		// The label follows the sound state only at the moment of a language change.
		if(SoundManager.soundOn)
		{
			sound.text = LanguageManager.soundOn;
		}
		else
		{
			sound.text = LanguageManager.soundOff;		
		}
	}
}
