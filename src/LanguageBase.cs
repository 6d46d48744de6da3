/*
 * Base class for the per-menu language scripts. SetFont builds the list through SetList on first
 * use, then gives each wrapped Text the font for the chosen language.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public abstract class LanguageBase : MonoBehaviour 
{
	public List<TextStructure> listTextStructura;
	
	protected abstract void SetList();
	public abstract void OnLanguageChange();
	
	public void Inicijalizacija()
	{
		if(listTextStructura == null)
		{
			listTextStructura = new List<TextStructure>();
		}
	}
	
	public void SetFont()
	{
		if(listTextStructura == null)
		{
			SetList();
		}
		foreach(TextStructure item in listTextStructura)
		{
			item.SetFont();
		}
	}
}
