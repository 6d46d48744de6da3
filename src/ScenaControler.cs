/*
 * Drives scene flow for menu and story scenes. On start it sends a story scene opened before any
 * scene has loaded to MainMenu. Otherwise it either schedules the language picker and play button
 * (MainMenu) or opens the TransitionCover child and fills end-menu chapter buttons. Navigation
 * methods set GlobalVariables.isNextScene and start the cover's closing animation through
 * MenuManager, while the AfterAnim methods call Application.LoadLevel. blackCover is found only
 * outside MainMenu, so GoToHome, GoToEndMenu and the non-menu branch of GoToNextScene need Start
 * to have run in such a scene.
 */
using UnityEngine;

using UnityEngine.UI;

public class ScenaControler : MonoBehaviour {

	/// <summary>
	/// Taken from this GameObject in Start; stays null when Start redirects to MainMenu.
	/// </summary>
	private MenuManager _menuManager;
	/// <summary>
	/// The TransitionCover child, set in Start only for scenes other than MainMenu; its Animator is
	/// opened on arrival and closed before leaving.
	/// </summary>
	private GameObject blackCover;
	private Animator startLanguage;
   public GameObject playButton;

	/// <summary>
	/// While either flag is set, GoToNextScene returns at once and GoToNextSceneAfterAnima loads a
	/// dress-up scene instead of the game; GoToHome clears both.
	/// </summary>
	public bool goToDressUp = false;
	public bool goToDressUpSwimsuit = false;

	public Button btnRemoveAds;
	public Button btnRestore;

	public ScrollManager scrollManager = null;

	void Awake()
	{
		// Runs only when MainMenu loads after an earlier scene, so the language panel opens at
		// once; on the very first load the flag is still false and Start decides instead.
		if (GlobalVariables.isFirstSceneLoaded && Application.loadedLevelName == "MainMenu")
		{
			startLanguage = GameObject.Find("Canvas/MenuHolder/StartLanguage").GetComponent<Animator>();
			this.GetComponent<MenuManager>().PlayOpenAnimation(startLanguage);
		}
	}

	void ShowLanguageChoice()
	{
		startLanguage = GameObject.Find("Canvas/MenuHolder/StartLanguage").GetComponent<Animator>();
		this.GetComponent<MenuManager>().PlayOpenAnimation(startLanguage);
		GameObject.Find("AplikacijaMenu").GetComponent<EscapeButton>().stateToEscape = "language";
	}

   void EnablePlayPress()
    {
        playButton.GetComponent<Button>().interactable = true;
    }
	// Use this for initialization
	void Start () {
		// A story scene opened before any scene has loaded is sent to MainMenu; the flag is still
		// set below, and the null check further down covers this path.
		if (!GlobalVariables.isFirstSceneLoaded && Application.loadedLevelName != "MainMenu")
		{
			Application.LoadLevel("MainMenu");
		}
		else
		{
			_menuManager = this.gameObject.GetComponent<MenuManager>();

			if (Application.loadedLevelName != "MainMenu")
			{
				blackCover = this.transform.FindChild("TransitionCover").gameObject;
			}
			else {
				if(GlobalVariables.ShowStartLanguage())
				{
					Debug.Log("Prikazujem startni screen za jezike!!!");
					// Delayed by 1 second, while the play button becomes interactable only after 2
					// seconds.
					Invoke("ShowLanguageChoice", 1f);
				}

			   Invoke("EnablePlayPress", 2f);
			}
		}

		// Set after the checks above so they can tell the very first scene load from later ones.
		GlobalVariables.isFirstSceneLoaded = true;

        Debug.Log("Application.loadedLevelName = " +Application.loadedLevelName);


        if (Application.loadedLevelName != "MainMenu")
        {
            // Both stay null when Start redirected to MainMenu, so the cover's open animation is
            // skipped then.
            if (_menuManager != null && blackCover != null)
                _menuManager.PlayOpenSingleAnimaton(blackCover.GetComponent<Animator>());

            if (Application.loadedLevelName == "EndMenu_1")
            {
            }
            else if (Application.loadedLevelName == "EndMenu_2")
            {
                Transform chapterOpen = this.transform.FindChild("MainMenu/ButtonEmpty");
                // The chapter index is the end menu's number, e.g. EndMenu_2 passes 2 to
                // SetChapterFreeToUnlock and reads listChapter[2].
                GlobalVariables.storyBook.SetChapterFreeToUnlock(2);
                chapterOpen.GetComponent<ScrolItemChapter>().SetData(GlobalVariables.storyBook.listChapter[2]);
            }
            else if (Application.loadedLevelName == "EndMenu_3")
            {
                Transform chapterOpen = this.transform.FindChild("MainMenu/ButtonEmpty");
                GlobalVariables.storyBook.SetChapterFreeToUnlock(3);
                chapterOpen.GetComponent<ScrolItemChapter>().SetData(GlobalVariables.storyBook.listChapter[3]);
            }
        }
        else{

			SetRemoveAds();

        }
	}

	public void SetRemoveAds()
    {
		if (Application.loadedLevelName == "MainMenu")
		{
			// Either a saved RemoveAds key or the in-app status flag greys out and disables the
			// button and its Text child; the restore button is hidden in MainMenu in both cases.
			if (PlayerPrefs.HasKey ("RemoveAds") || ZenvirixAndroidInApps.STATUS_REMOVEADS) {
				btnRemoveAds.gameObject.GetComponent<Image>().color = Color.gray;
				btnRemoveAds.interactable = false;
				btnRemoveAds.gameObject.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.gray;
			} else {
				btnRemoveAds.interactable = true;
			}
			btnRestore.gameObject.SetActive(false);

		}
	}

	/// <summary>
	/// Does nothing while a dress-up flag is set; in MainMenu it moves on at once, elsewhere it
	/// records 1 in isNextScene and starts closing blackCover.
	/// </summary>
	public void GoToNextScene(){

		//Vraca na isto za DressUp/Swimsuit
		if (goToDressUp)
			return;
		if (goToDressUpSwimsuit)
			return;

		if (Application.loadedLevelName != "MainMenu")
		{
		//	play animation
			GlobalVariables.isNextScene = 1;

			_menuManager.PlayStopSingleAnimaton(blackCover.GetComponent<Animator>());
		} 
		else{
		    GoToNextSceneAfterAnima();
        }


    }

	public void GoToDressUp()
	{
		goToDressUp = true;
	}

	public void GoToDressUpSwimsuit()
	{
		goToDressUpSwimsuit = true;
	}
    
	public void GoToNextSceneAfterAnima()
    {
        Debug.Log("Go To NEXT SCENE");
		// GoToNextScene never gets here with either flag set, so these branches run only when this
		// method is called directly.
		if (goToDressUp)
		{
			GameObject.Find("Canvas/TransitionCover").GetComponent<Animator>().SetBool("IsOpen", false);
			Debug.Log("CALL GO TO Dress Up!");

			Invoke("GoToDressUpAfterAnimation", 2f);
			return;
		}
		else if (goToDressUpSwimsuit)
		{
			GameObject.Find("Canvas/TransitionCover").GetComponent<Animator>().SetBool("IsOpen", false);
			Debug.Log("CALL GO TO Dress Up Swimsuit!");

			Invoke("GoToDressUpSwimsuitAfterAnimation", 2f);
			return;
		}

		// numOfScene only feeds the log messages.
		int numOfScene = GlobalVariables.storyBook.GetCurrentNumOfScene();
        if (Application.loadedLevelName == "MainMenu")
        {
            // The cover's IsOpen is cleared first, and the load of scene_0 is deferred 2 seconds
            // via Invoke.
            GameObject.Find("Canvas/TransitionCover").GetComponent<Animator>().SetBool("IsOpen", false);

            Debug.Log("CALL GO TO GAME!");

            Invoke("GoToGameAfterAnimation", 2f);
        }
        else
        {
            Debug.Log("Application.LoadLevel - scene_" + numOfScene);
            // Outside MainMenu this reloads the scene that is already loaded.
            Application.LoadLevel(Application.loadedLevelName);
        }

		Debug.Log("Application.LoadLevel - scene_" + numOfScene);


	}

	public void GoToGameAfterAnimation()
	{
		Debug.Log("GO TO GAME!");
        // The interstitial flag is raised just before the load here and in both dress-up loaders.
        ZenvirixCMS.canShowInterstitial = true;
		Application.LoadLevel("scene_0");
	}

	public void GoToHome(){

		if (goToDressUp)
			goToDressUp = false;
		if (goToDressUpSwimsuit)
			goToDressUpSwimsuit = false;


		// Progress is saved on the way home unless the current story item is a Choices item.
		if (GlobalVariables.storyBook.GetCurrentType() != GlobalEnum.StoryItemType.Choices)
		{
			Aplikacija.Instance.SaveProgress();
		}

		// isNextScene is set before the closing animation starts: 0 here, 1 in GoToNextScene, 2 in
		// GoToEndMenu.
		GlobalVariables.isNextScene = 0;

		_menuManager.PlayStopSingleAnimaton(blackCover.GetComponent<Animator>());
	}

	public void GoToHomeAfterAnim()
	{
		Debug.Log("GO TO HOME!");
		Application.LoadLevel("MainMenu");
	}

	public void GoToDressUpAfterAnimation()
	{
		Debug.Log("GO TO GAME!");
        ZenvirixCMS.canShowInterstitial = true;
		Application.LoadLevel("DressUp");
	}

	public void GoToDressUpSwimsuitAfterAnimation()
	{
		Debug.Log("GO TO GAME!");
        ZenvirixCMS.canShowInterstitial = true;
		Application.LoadLevel("DressUpSwimsuit");
	}

	public void GoToEndMenu(){
		GlobalVariables.isNextScene = 2;
		
		_menuManager.PlayStopSingleAnimaton(blackCover.GetComponent<Animator>());
	}

	public void GoToEndMenuAfterAnim(){
			Application.LoadLevel("MainMenu");
	}

	public void ShowInsertName(){
		Debug.Log("Prikazujem screen za ubacivanje!!!");
		Animator insertNameAnim = this.transform.FindChild("InsertName").GetComponent<Animator>();
		this.GetComponent<MenuManager>().PlayOpenAnimation (insertNameAnim);
	}

	public void SetScrollChapters()
	{
		// Looked up once and cached; when the Scroll child has no ScrollManager, an error is
		// logged and no scroll is opened.
		if (scrollManager == null)
		{
			scrollManager = this.transform.FindChild("Chapters/ChapterScroll/Scroll").GetComponent<ScrollManager>();

			if (scrollManager == null)
			{
				Debug.LogError("Ne mogu da pronadjem objekat "+ "Chapters/ChapterScroll/Scroll");
				return;
			}
		}
		scrollManager.OpenScroll("Chapter");
	}

	public void RefreshChapterInterface()
	{
		// MainMenu reopens the chapter scroll, EndMenu_2 and EndMenu_3 refresh their single
		// chapter button, and any other scene is left as is.
		switch (Application.loadedLevelName)
		{
			case "MainMenu":
				SetScrollChapters();
				break;

			case "EndMenu_2":
			case "EndMenu_3":
				// The end menus whose chapter button Start filled.
				Transform chapterOpen = this.transform.FindChild("MainMenu/ButtonEmpty");
				chapterOpen.GetComponent<ScrolItemChapter>().OnStatusChange();

				break;

			default:break;
			
		}
	}
}
