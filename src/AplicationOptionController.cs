/*
 * Controls the options menu: Start applies the stored sound flag and language to the UI, and the
 * public methods act as button callbacks. Changing language swaps the flag sprite, tells
 * LanguageManager, empties every scene's story items and makes chapter selection reload.
 */
using UnityEngine;
using UnityEngine.UI;

public class AplicationOptionController: MonoBehaviour
{
	public Image soundButton;
	public Image curentlanguageImage;
	public Transform btnLanguageHolder;
	public Sprite sprtSoundOn;
	public Sprite sprtSoundOff;
	public Text inputName;

	void Awake(){
		
	}

	// Use this for initialization
	void Start()
	{
		SetStartSound();
		SetStartLanguage();
	}




	public void SetLanguage(GameObject button){
		Debug.Log("Jezik za namestanje: " + button.name);
		curentlanguageImage.sprite = button.GetComponent<Image>().sprite;
		LanguageManager.Instance.SetChangeLanguageSceneMenu(button.name);


		GlobalVariables.storyBook.ClearAllStoryItems();
		GameObject.Find("Canvas/MenuHolder/MainMenu/ChapterSelection").GetComponent<ChapterSelectionController>().OnLanguageChanged();
	}

	void SetStartLanguage(){
		// Language buttons are looked up by name, so each child of btnLanguageHolder must be named
		// after its language key, because SetLanguage passes that name on.
		GameObject activeBtn = btnLanguageHolder.FindChild(GlobalVariables.strMyLanguage).gameObject;
		SetLanguage(activeBtn);
	}

	public void SetStartSound(){
		if(!SoundManager.soundOn) {
			SetSoundOff();
		}else{
			SetSoundOn();
		}
	}

	public void SetSound(){
		if(SoundManager.soundOn) {
			SetSoundOff();
		}else{
			SetSoundOn();
		}
	}

	void SetSoundOn(){
		SoundManager.SoundOn();
		soundButton.sprite = sprtSoundOn;
	}
	
	void SetSoundOff(){
		SoundManager.SoundOff();
		soundButton.sprite = sprtSoundOff;
	}

	public void RateApp(){
	}

	public void SetName(Text txtName){
		GlobalVariables.SetMyName(txtName.text);
	}
}
