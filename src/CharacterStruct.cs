/*
 * Serializable structs for the Inspector: CharacterStruct holds the UI Image slot for each
 * clothing and hair piece, and NameIconMapping pairs an actor name with its sprite.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct CharacterStruct
{
	public Image dress;  
  public Image pants; 
  public Image shirt; 
  public Image PamPamLeft; 
  public Image PamPamRight; 
  public Image frontHair; 
  public Image backHair; 
  public Image sockLeft; 
  public Image sockRight; 
  public Image shoeLeft; 
  public Image shoeRight; 
  public Image skirt;
  public Image blouse;
}

[System.Serializable]
public struct NameIconMapping
{
  public Sprite image;
  public string actorName;
}
