/*
 * Maps the Android back key (Escape) to the current screen's close or back button. Start picks a
 * default state from the loaded scene name, and other scripts can change it through StateToEscape.
 * Each Escape press first closes an open interstitial or offer-wall pop-up found among the
 * MenuManager's disabledObjects. Only when neither is open does it invoke the button that matches
 * the state.
 */
using UnityEngine;
using UnityEngine.UI;

public class EscapeButton : MonoBehaviour
{
	/// <summary>
	/// Read by the switch in Update, which recognises "exit", "story", "chapters", "options",
	/// "name" and "language"; any other value makes Escape do nothing beyond the pop-up check.
	/// </summary>
	public string stateToEscape;
	
	public Button btnHome;
	public Button btnOptionsExit;
	public Button btnSetNameExit;
	public Button btnChapterExit;
	
	public string StateToEscape {
		get {
			return stateToEscape;
		}
		set {
			stateToEscape = value;
		}
	}

	// Use this for initialization
	void Start ()
	{
		if (Application.loadedLevelName == "MainMenu") {
			stateToEscape = "exit";
		} else {
			stateToEscape = "story";
			// In scenes whose name contains "scene_", btnHome is rebound to ButtonMainMenu for the
			// "story" case; if that button is not found, the inspector value stays.
			if (Application.loadedLevelName.Contains ("scene_")) {
				GameObject go = GameObject.Find ("Canvas/Panel/ButtonMainMenu");
				if (go != null) {
					btnHome = go.GetComponent<Button> ();
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Debug.Log ("Radimo escape za " + stateToEscape);
			
			bool isInterstitialOpen = false;
			bool isOfferWallOpen = false;
			
			MenuManager menuManager = GameObject.Find ("Canvas").GetComponent<MenuManager> ();
			
			GameObject interstitial = null;
			GameObject offerWall = null;
			
			for (int i = menuManager.disabledObjects.Length - 1; i >= 0; i--) {
				if (menuManager.disabledObjects [i].GetComponent<Menu> () != null) {
					try {
						if (menuManager.disabledObjects [i].GetComponent<Menu> ().IsOpen) {
							if (menuManager.disabledObjects [i].name == "PopUpInterstitial") {
								isInterstitialOpen = true;
								interstitial = menuManager.disabledObjects [i];
							}
							
							if (menuManager.disabledObjects [i].name == "PopUpCrossPromotionOfferWall") {
								isOfferWallOpen = true;
								offerWall = menuManager.disabledObjects [i];
							}
						}
					
					} catch (System.Exception) {
						Debug.LogError (menuManager.disabledObjects [i].name);
					}
				}
			}
			
			// The interstitial is checked before the offer wall, so with both open one press
			// closes only the interstitial, and the return keeps that press from also firing a
			// state button.
			if (isInterstitialOpen) {
				menuManager.ClosePopUpMenu (interstitial);
				return;
			}
			
			if (isOfferWallOpen) {
				menuManager.ClosePopUpMenu (offerWall);
				return;
			}
			
			switch (stateToEscape) {
			
			case "exit":
				{
					if (Application.loadedLevelName == "MainMenu") {
						
						// The first press on the main menu requests the exit interstitial, and
						// once exitIntertitialShown is set the next press quits.
						if (!ZenvirixCMS.Instance.exitIntertitialShown) {
							ZenvirixCMS.Instance.ShowExitInterstitial (ZenvirixCMS.EXIT_INTERSTITIAL);
						} else {
							Application.Quit ();
						}

					} else {
						btnHome.onClick.Invoke ();
					}
					break;
				}
				
			case "story":
				{
					btnHome.onClick.Invoke ();
					break;
				}
				
			case "chapters":
				{
					btnChapterExit.onClick.Invoke ();
					break;
				}
				
			case "options":
				{
					btnOptionsExit.onClick.Invoke ();
					break;
				}
				
			case "name":
				{
					btnSetNameExit.onClick.Invoke ();
					break;
				}
				
			case "language":
				{
					break;
				}
				
			default:
				break;
			}
		}
	}
}
