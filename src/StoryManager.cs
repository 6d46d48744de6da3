/*
 * Drives one story scene. On load it reads the current chapter, scene and item from
 * GlobalVariables.storyBook, sets the background, and after a short delay shows lines one by one
 * through Show. Show checks each story item against the "StoryCondition" value in PlayerPrefs and
 * hands each line to the TextBox, ActorManager and ActionManager. When an item runs out of lines,
 * Show either opens the answer buttons or moves to the next item. Running out of items leads
 * through EndOfScene, EndOfChapter and EndOfStory, which save progress and hand control to
 * ScenaControler, while ChoseAnswer resumes the story through StartStory.
 */
using UnityEngine;
using System;
using ArabicSupport;
using System.Collections.Generic;
using UnityEngine.UI;

public class StoryManager : MonoBehaviour
{
	MenuManager _menuManager;
	public ActorManager _actorManager;
    public ActionManager _actionManager;

    public TextBox _textBox;
    /// <summary>
    /// Dark overlay behind the answers; its anchored position is set to (0,0) when choices open and
    /// to (0,3000) after an answer.
    /// </summary>
    public GameObject _blackCoverChoiceser;
    public GameObject choiceser;
    /// <summary>
    /// ShowChoiceser indexes entries 0 to 3, so this list needs at least four buttons; ChoseAnswer
    /// maps a pressed button back to an answer by its index here.
    /// </summary>
    public List<GameObject> listBtnAnswers;
    public Sprite[] listAnswerThumbs;
	public Button continueButton;

    /// <summary>
    /// Set by ChoseAnswer so a second tap on the same choices does nothing, and cleared when
    /// choices open and at Start. It also decides whether a narrator line on a Choices item may
    /// show the native ad.
    /// </summary>
    public bool answerGiven;

	[Header("Text poruke i pitanja na testu")]
	public Text noteText;
	public Text testQuestionText;
	public Text benchText;

    NativeAdDecorator nativeAdDecorator;

    /// <summary>
    /// Copy of the PlayerPrefs "StoryCondition" string, reread before each condition check so a
    /// value written elsewhere takes effect on the next line.
    /// </summary>
    public string storyCondition = string.Empty;

    public Text choiceQuestionTextBox;

    /// <summary>
    /// Reset to 0 by StartStory, then raised once per shown line and once per chosen answer.
    /// </summary>
    public int numberOfExecutedStoryLines;

    //zove se na start scene 
    void Awake() 
	{
		// All lookups go by object name or path, so each named object must exist when the scene
		// loads, or GetComponent is called on null and throws.
		_menuManager = GameObject.Find("Canvas").GetComponent<MenuManager>();
		_actorManager = GameObject.Find("Aplikacija").GetComponent<ActorManager>();
        _actionManager = GameObject.Find("Aplikacija").GetComponent<ActionManager>();
		_blackCoverChoiceser = GameObject.Find("Talk").transform.FindChild("BlackCoverChoiceser").gameObject;
        nativeAdDecorator = GameObject.Find("Canvas/Panel/NativeAdsHolder").GetComponent<NativeAdDecorator>();
	}
		
	void Start() 
    {
		continueButton.gameObject.SetActive(false);
		continueButton.transform.GetChild(0).GetComponent<Text>().text = LanguageManager.continueButtonText;

		noteText.text = LanguageManager.noteText;
		testQuestionText.text = LanguageManager.testQuestionText;

		// The bench label uses a Cyrillic prefix for "_ru" and a Latin one otherwise, followed by
		// the player's name in upper case.
		if(GlobalVariables.strMyLanguage == "_ru")
			benchText.text = "ХУГО + " + GlobalVariables.strMyName.ToUpper();
		else
		benchText.text = "HUGO + " + GlobalVariables.strMyName.ToUpper();

        int iEpizoda = GlobalVariables.storyBook.GetCurrentNumOfChapter();
        int iScena = GlobalVariables.storyBook.GetCurrentNumOfScene();
        Debug.Log("SCENA JE " + iScena);

		GlobalVariables.storyBook.ReadCurrentScene();

        // The background is looked up by the chapter and scene indices read before
        // ReadCurrentScene.
        string bgTex = GlobalVariables.storyBook.listChapter[iEpizoda].listStoryScene[iScena].sceneBackground;

        // The background is set only at the first item of a scene. At item 0 of scene 0, clothes
        // and hairstyle are also reset, both in GlobalVariables and on the Actor_Me decorator, so
        // saved and shown state agree.
        if (GlobalVariables.storyBook.GetCurrentNumOfStoryItem() == 0)
        {
            Debug.Log("STORY MANAGER ZOVE SET BG!");
            GameObject.Find("Canvas").GetComponent<BackgroundDecorator>().SetBackground(bgTex, false);
            if (GlobalVariables.storyBook.GetCurrentNumOfScene() == 0)
            {
                GlobalVariables.SetMyClothes("Default");
                GameObject.Find("Canvas/Panel/Talk/Actor_Me").GetComponent<ActorDecorator>().ChangeClothes("Default");
                GlobalVariables.SetMyHairstyle("Straight");
                GameObject.Find("Canvas/Panel/Talk/Actor_Me").GetComponent<ActorDecorator>().ChangeHairStyle("Straight");
            }
        }

        answerGiven = false;
		// The first line appears 0.2 seconds later rather than at once.
		Invoke("StartStory",.2f);
	}

	public void ResetStory()
	{
		// Resets the stored story position, then shows from the new current line.
		GlobalVariables.ResetStory ();
		StartStory();
	}
        
	public void StartStory()
	{
        numberOfExecutedStoryLines = 0; // Ignore previouse actions

        storyCondition = PlayerPrefs.GetString("StoryCondition");
        StoryItem storyItem = GlobalVariables.storyBook.GetCurrentStoryItem();
        // Every branch below shows the current line; skipping an item whose condition differs from
        // the stored one happens inside Show.
        if (string.IsNullOrEmpty(storyItem.condition) || string.IsNullOrEmpty(storyCondition))
        {
            Show(GlobalVariables.storyBook.GetCurrentLine());
        }
        else
        {
            if (string.IsNullOrEmpty(storyItem.condition) || storyItem.condition == storyCondition)
            {
                Show(GlobalVariables.storyBook.GetCurrentLine());
            }
            else
            {
                Line line = GlobalVariables.storyBook.GetCurrentLine();
                Show(line);
            }
        }
	}

	public void Next()
	{     
        // While ScenaControler has a dress-up flag set, Next leaves the story and lets
        // ScenaControler move on instead of advancing the line.
        if (GameObject.Find("Canvas").GetComponent<ScenaControler>().goToDressUp || GameObject.Find("Canvas").GetComponent<ScenaControler>().goToDressUpSwimsuit)
        {
            GameObject.Find("Canvas").GetComponent<ScenaControler>().GoToNextSceneAfterAnima();
        }
        else
        {
            // GetNextLine yields null once the current item has no more lines, and Show handles
            // that case.
            Line line = GlobalVariables.storyBook.GetNextLine();
            Show(line);
        }
	}

	/// <summary>
	/// Shows one line, or, given null, treats the current item as finished. It calls itself to skip
	/// items, so a run of non-matching items is passed over in one call.
	/// </summary>
	public void Show(Line _line)
	{
		if (_line != null)
		{
			// Progress is saved before anything is shown, so a reload resumes at this line.
			GlobalVariables.SaveCurrentProgress();

			#region PROVERA CONDITION !!!
			storyCondition = PlayerPrefs.GetString("StoryCondition");
            // An item is skipped only when both it and the stored value are non-empty and differ.
            // For example, stored "A" with item condition "B" skips, while an empty item condition
            // or an empty stored value shows the line.
            StoryItem storyItem = GlobalVariables.storyBook.GetCurrentStoryItem();
            if (string.IsNullOrEmpty(storyItem.condition) || string.IsNullOrEmpty(storyCondition))
            {
            }
            else
            {
                if (string.IsNullOrEmpty(storyItem.condition) || storyItem.condition == storyCondition)
                {
                }
                else
                {
                    GlobalVariables.storyBook.GetNextStoryItem();
                    Line line = GlobalVariables.storyBook.GetCurrentLine();
                    Show(line);
                    return;
                }
            }
            #endregion

			// Any name other than "SelfCloud" turns shadow, side and paper back on, undoing a self
			// cloud from an earlier line before the checks below.
			_textBox.CheckCloud("asdads");
			// Contains matches every actor name holding "Narator", such as "Narator_Phone", while
			// the ad checks below compare exactly.
			if (_line.actor.Contains("Narator"))
			{
				_textBox.gameObject.transform.FindChild("SideR").GetComponent<Image>().enabled = true;
				_textBox.gameObject.transform.FindChild("SideR/SideL").GetComponent<Image>().enabled = true;
			}
			else
			{
				_textBox.gameObject.transform.FindChild("SideR").GetComponent<Image>().enabled = false;
				_textBox.gameObject.transform.FindChild("SideR/SideL").GetComponent<Image>().enabled = false;
			}
			if (_line.actor.Contains("Single"))
			{
				_textBox.CheckCloud("SelfCloud");
			}

            // Prizkaz native reklame ispod tabele
            if (_line.actor == "Narator" && (storyItem.type != GlobalEnum.StoryItemType.Choices || (storyItem.type == GlobalEnum.StoryItemType.Choices && answerGiven)))
            {
                // Set native ad under choice text (choice question)
                if (!ZenvirixAndroidInApps.STATUS_REMOVEADS)
                {
                    // The ad shows only for the plain "Narator" actor and, on a Choices item, only
                    // once an answer is given, so it does not sit under open choices.
                    nativeAdDecorator.ShowNativeAd();
                }
            }

            if (_line.actor != "Narator")
            {
                if (!ZenvirixAndroidInApps.STATUS_REMOVEADS)
                {
                    // Any other actor, including "Narator_Phone", hides the ad again.
                    nativeAdDecorator.HideNativeAd();
                }
            }

            if (_line.actor == "Narator_Phone")
            {
                // Phone lines go to the phone object, and SetPosition(null) parks the text box
                // back on the Talk panel with Next shown, so the text box types nothing.
                GameObject.Find("Actor_Narator_Phone").GetComponent<PhoneDecorator>().SetMessage(_line.textLine);
                _textBox.SetPosition(null);
            }
            else
            {
                // ShowLine only stores the line; typing starts later from TextBox.AnimScaleFinish.
                _textBox.ShowLine(_line);
            }

            _actorManager.SetActor(_line);

            // Actions run after the actor is set, in list order.
            foreach (ActionStory action in _line.actions)
            {
                _actionManager.DoAction(action);
            }		

			// An exact "THE END !!!" text hides Next, so the reader cannot step past it.
			if (_line.textLine == "THE END !!!")
				_textBox.btnNext.gameObject.SetActive(false);

            numberOfExecutedStoryLines++;
		}
		else
		{

            // A null line means the current item has no lines left.
            if (GlobalVariables.storyBook.GetCurrentType() == GlobalEnum.StoryItemType.Choices)
            {
                storyCondition = PlayerPrefs.GetString("StoryCondition");
                StoryItem storyItem = GlobalVariables.storyBook.GetCurrentStoryItem();

                // As for the lines: with no condition on the item or none stored, the choices
                // open; the else branch below covers a stored condition that matches.
                if (string.IsNullOrEmpty(storyItem.condition) || string.IsNullOrEmpty(storyCondition))
                {
                    Debug.Log("CHOICE 1");
                    _blackCoverChoiceser.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                    // The current actor's text holder stays hidden while answers are open;
                    // ChoseAnswer turns it back on.
                    _actorManager.GetCurrentActor().transform.Find("HolderTexBox/PositionTexBox").gameObject.SetActive(false);
                    ShowChoiceser();
                }
                else
                {
                    if (string.IsNullOrEmpty(storyItem.condition) || storyItem.condition == storyCondition)
                    {
                        Debug.Log("CHOICE 2");
                        _blackCoverChoiceser.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                        _actorManager.GetCurrentActor().transform.Find("HolderTexBox/PositionTexBox").gameObject.SetActive(false);
                        ShowChoiceser();
                    }
                    else
                    {
                        // Choices whose condition differs from the stored value are skipped: the
                        // next item is taken and its current line shown.
                        Debug.Log("CHOICE 3");
                        GlobalVariables.storyBook.GetNextStoryItem();
                        Line line = GlobalVariables.storyBook.GetCurrentLine();
                        Show(line);
                    }
                }
            }
            else
            {
                Debug.Log("dosli smo do kraja, treba preci na sledeci StoryItem");

                #region PROVERA CONDITION !!! i SHOW LINE objedinjeno
                storyCondition = PlayerPrefs.GetString("StoryCondition");

                // GetNextStoryItem both advances and returns the new item, or null past the last
                // one.
                StoryItem storyItem = GlobalVariables.storyBook.GetNextStoryItem();

                if (storyItem != null)
                {
                    if (string.IsNullOrEmpty(storyItem.condition) || string.IsNullOrEmpty(storyCondition))
                    {
                        Show(GlobalVariables.storyBook.GetCurrentLine());
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(storyItem.condition) || storyItem.condition == storyCondition)
                        {
                            Show(GlobalVariables.storyBook.GetCurrentLine());
                        }
                        else
                        {
                            // Passing the same null line reruns this branch on the item just
                            // reached. A Choices item gets its condition check there, and any
                            // other item is passed over by the next GetNextStoryItem.
                            Show(_line);
                        }
                    }
                }
                else
                {
                    // No items are left in the scene.
                    EndOfScene();
                }

                #endregion
            }
		}
	}

	/// <summary>
	/// Closes the scene and uses the scene index to decide whether the chapter is over. If the
	/// index after GetNextScene is unchanged (for example still 2 when it was 2), EndOfChapter
	/// runs. If it moved to 3, only the continue button appears.
	/// </summary>
	public void EndOfScene()
	{
		Debug.Log("dosli smo do kraja, treba preci na sledecu scenu");
		_textBox.btnNext.gameObject.SetActive(false);
		_actorManager.CloseAll();

		GlobalVariables.SaveCurrentProgress();
		int sceneNum = GlobalVariables.storyBook.GetCurrentNumOfScene();

		StoryScene scena = GlobalVariables.storyBook.GetNextScene();
		if (scena != null)
		{
			if (GlobalVariables.storyBook.GetCurrentNumOfScene() == sceneNum)
			{
				EndOfChapter();
			}
			else
				continueButton.gameObject.SetActive(true);
		}
		else
			EndOfChapter();
	}

	/// <summary>
	/// Records the highest finished chapter, resets the position to the chapter start, and routes
	/// to the end menu or the end of the story.
	/// </summary>
	public void EndOfChapter()
	{
		Debug.Log("dosli smo do kraja chaptera, treba preci na sledeci");

		if (PlayerPrefs.HasKey("LastChapterFinished"))
		{
			// Both values go through int.Parse, so chapter names must be numeric text or
			// FormatException is thrown. The stored number only grows: stored "3" with current "5"
			// becomes "5", while current "2" leaves "3".
			int lastChapterFinished = int.Parse(PlayerPrefs.GetString("LastChapterFinished"));

			int currentChapter = int.Parse (GlobalVariables.storyBook.GetCurrentChapter ().name);
			if (currentChapter > lastChapterFinished) 
			{
				PlayerPrefs.SetString ("LastChapterFinished", GlobalVariables.storyBook.GetCurrentChapter ().name);
			}
		}
		else
		{
			PlayerPrefs.SetString ("LastChapterFinished", GlobalVariables.storyBook.GetCurrentChapter ().name);
		}	
			
		// Remove last background from deleted chapter
		if (PlayerPrefs.HasKey("bgTexName"))
		{
			PlayerPrefs.DeleteKey("bgTexName");
		}

		// Scene, line and item go back to 0 and are saved before moving to the next chapter.
		GlobalVariables.storyBook.SetCurrentScene(0);
		GlobalVariables.storyBook.SetCurrentLine(0);
		GlobalVariables.storyBook.SetCurrentStoryItem(0);
		GlobalVariables.SaveCurrentProgress();

		StoryChapter chapter = GlobalVariables.storyBook.GetNextChapter();
		if (chapter != null) 
		{ 
			// A next chapter that is neither unlocked nor in End state and has a positive timer
			// becomes FreeToUnlock. Its seconds are stored under a key built from its name, for
			// example "Notify_Time_Chapter_4".
			if ((chapter.state) != GlobalEnum.ChapterStatus.Unlock && chapter.state != GlobalEnum.ChapterStatus.End && chapter.secondsToUnlock > 0) {
                chapter.state = GlobalEnum.ChapterStatus.FreeToUnlock;
                string key = "Notify_Time_Chapter_" + chapter.name;
                PlayerPrefs.SetString(key, chapter.secondsToUnlock.ToString());
            }

			// A next chapter in End state counts as the end of the story.
			if (chapter.state == GlobalEnum.ChapterStatus.End)
				EndOfStory ();
			else
				GameObject.Find("Canvas").GetComponent<ScenaControler> ().GoToEndMenu ();
		}
		else
			EndOfStory ();
	}

	public void EndOfStory()
	{
		Debug.Log("dosli smo do kraja price, treba preci na sledecu aplikaciju");
		// Marks the story as finished in PlayerPrefs before the position is reset.
		PlayerPrefs.SetInt("storyWasFinished", 1);
		// Outside "MainMenu" the player goes to the end menu; in "MainMenu" ScenaControler moves
		// to its next scene. The story is reset in both cases.
		if (Application.loadedLevelName != "MainMenu") 
		{
			GlobalVariables.ResetStory ();
			GameObject.Find ("Canvas").GetComponent<ScenaControler> ().GoToEndMenu ();
		} 
		else 
		{
			GlobalVariables.ResetStory ();
			GameObject.Find ("Canvas").GetComponent<ScenaControler> ().GoToNextScene ();
		}
	}

	/// <summary>
	/// Opens up to four answer buttons for the current question and hides the text box until
	/// ChoseAnswer runs.
	/// </summary>
	public void ShowChoiceser()
	{
        if (nativeAdDecorator.visible)
        {
            nativeAdDecorator.HideNativeAd();
        }

        // The question text gets the same 32- or 40-column wrapping as FormatLine below.
        choiceQuestionTextBox.text = FormatLine(GlobalVariables.storyBook.GetCurrentQuestion().textLine);

        _menuManager.PlayOpenSingleAnimaton (choiceser.GetComponent<Animator> ());
		_textBox.gameObject.SetActive(false);
		List<Answer> listAnswers =  GlobalVariables.storyBook.GetListAnswer();

		// Answers beyond the fourth are not shown; unused buttons are hidden and given placeholder
		// text "Answer0" to "Answer3".
		for(int i=0;i<4;i++)
		{
			if(i< listAnswers.Count)
			{
				listBtnAnswers[i].gameObject.SetActive(true);

				string tempText = listAnswers[i].textAnswer;
                if(LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")
                {
                    tempText = ArabicFixer.Fix(tempText, false, false);
				}
				listBtnAnswers[i].transform.FindChild("Text").GetComponent<Text>().text = tempText;
				Color colorTemp = Color.white;
				// A tex value like "Color_Red" is cut after its six-character prefix to "Red", and
				// unknown names keep white. The tex is then overwritten with "Color", so if the
				// same answer objects are shown again, their text stays white.
				if(listAnswers[i].tex.Contains("Color_"))
				{
					string strColor = listAnswers[i].tex.Substring(6, listAnswers[i].tex.Length - 6);
					switch(strColor)
					{
					case "Red":
						colorTemp = new Color(0.78039217f, 0.16078432f, 0.16078432f, 1);
						break;
					case "Blue":
						colorTemp = new Color(0.21960784f, 0.57254905f, 0.74509805f, 1);
						break;
					case "Black":
						colorTemp = Color.black;
						break;
					case "Pink":
						colorTemp = new Color(0.9137255f, 0.6039216f, 0.8392157f, 1);
						break;
					}
					listAnswers[i].tex = "Color";// ne menjaj 
				}
				listBtnAnswers[i].transform.FindChild("Text").GetComponent<Text>().color = colorTemp;
			}
			else
			{
				listBtnAnswers[i].gameObject.SetActive(false);
				listBtnAnswers[i].transform.FindChild("Text").GetComponent<Text>().text = ("Answer" + i);
			}
			// Button backgrounds go back to white, clearing the green mark ChoseAnswer set on a
			// previous pick.
			listBtnAnswers[i].GetComponent<Button>().image.color = Color.white;
		}
		answerGiven = false; // Make true if answer is given
	}

	/// <summary>
	/// Handles a tap on an answer button.
	/// </summary>
	public void ChoseAnswer(GameObject goBtn)
	{
        if (!answerGiven)
        {
            answerGiven = true;
        }
        else
        {
            // Do not make second  action
            return;
        }

		_actorManager.GetCurrentActor().transform.Find("HolderTexBox/PositionTexBox").gameObject.SetActive(true);

		_menuManager.PlayStopSingleAnimaton(choiceser.GetComponent<Animator>());

        List<ActionStory> actions = null;
		// IndexOf gives -1 for a button not in the list. In that case no answer is recorded and no
		// actions run, but the story still resumes.
		int index = listBtnAnswers.IndexOf(goBtn);
		if(index >= 0)
		{
			listBtnAnswers[index].GetComponent<Button>().image.color = Color.green;

            // Get actions from answer
            actions = GlobalVariables.storyBook.SetAnswer(index);
		}

		// Cover and answers are put away and the text box is reopened with its "IsOpen" animator
		// flag before the story resumes.
		_blackCoverChoiceser.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,3000);

		_textBox.btnNext.gameObject.SetActive(true);
        _textBox.gameObject.SetActive(true);
        _textBox.gameObject.GetComponent<Animator>().SetBool("IsOpen", true);

        // StartStory runs before the answer's actions, so those actions come after the first line
        // following the choice is shown. It also zeroes the line counter, which the increment
        // below then raises.
        StartStory();

        if (actions != null)
        {
            foreach (ActionStory action in actions)
            {
                _actionManager.DoAction(action);
            }
        }
        numberOfExecutedStoryLines++;
	}

    #region BALL&PAPER ANIMATIONS
	public void BallAnimation(string trigger)
	{
		// Any trigger other than "Fly" fires "Catch".
		Animator animator = GameObject.Find ("Canvas/Panel/Talk/BasketballMoving/Ball").GetComponent<Animator>();
		if (trigger == "Fly") 
		{
			animator.SetTrigger("Fly");
		}
		else
			animator.SetTrigger("Catch");
	}

	public void BallSetActive(string active)
	{
		// Only the exact string "On" activates the object; anything else deactivates it.
		GameObject.Find ("Canvas/Panel/Talk/BasketballMoving").SetActive(active == "On");
	}

	public void PaperAnimation()
	{
		// These two methods only activate their objects; nothing here turns them off again.
		GameObject.Find ("Canvas/Panel/Talk/PaperFlaying").SetActive(true);
	}

    public void PhotoAnimation()
    {
        GameObject.Find("Canvas/Panel/Talk/FoundPhoto").SetActive(true);
    }
    #endregion

    /// <summary>
    /// Wraps text for the question box: "****" becomes the player's name, and text longer than
    /// maxLength characters is rebuilt word by word with Environment.NewLine breaks. Text within
    /// the limit keeps its own spacing.
    /// </summary>
    private string FormatLine(string strLine)
    {
        int maxLength = 32;
        if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")
        {
            maxLength = 40;
        }

     

        string newText = string.Empty;

        strLine = strLine.Replace("****", GlobalVariables.strMyName);

        if (strLine.Length > maxLength)
        {
            // Split the strline into an array of single words.
            string[] singleWords = strLine.Split(new char[] { ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);

            // A variable to hold the length of each line for comparison.
            int lineLength = 0;

            // Loop through array of words.
            for (int i = 0; i < singleWords.Length; i++)
            {
                string wordToVerify = singleWords[i];
                if (singleWords[i] != " ")
                {
                    // lineLength counts each word plus one space. With 32 columns and three
                    // 10-letter words it goes 11, then 22; then 22+10 is not below 32, so the
                    // third word starts a new line and lineLength becomes 11. A first word of 32
                    // or more characters gets a newline in front of it.
                    if (lineLength + wordToVerify.Length < maxLength)
                    {
                        lineLength += wordToVerify.Length + 1;
                    }
                    else
                    {
                        newText += Environment.NewLine;
                        lineLength = wordToVerify.Length + 1;
                    }
                    // No trailing space follows the last word.
                    newText += i == singleWords.Length - 1 ? wordToVerify : wordToVerify + " ";
                }
            }
        }
        else
        {
            newText = strLine;
        }

        // Arabic fixing runs after wrapping, on the whole wrapped text.
        if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")
        {
            newText = ArabicFixer.Fix(newText, false, false);
        }

        return newText;
    }
}
