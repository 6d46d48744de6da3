/*
 * Types story lines into a Text child one character at a time and switches between the end-of-line
 * and next buttons while it does. StoryManager stores a line here through ShowLine; SetPosition
 * then moves the box under an actor's holder and plays its open animation, and AnimScaleFinish
 * starts the typing coroutine. EndOfLine shows the full line at once, and Next clears the box and
 * asks StoryManager for the following line. The isShowTextProgress flag keeps a second typing run
 * from starting while one is active.
 */
using UnityEngine;
using System.Collections;
using System;
using ArabicSupport;
using UnityEngine.UI;

public class TextBox : MonoBehaviour
{
	private StoryManager _storyManager;
	public ActorManager _actorManager;

	private Text textLine;

    public Button btnEndOfLine;
	public Button btnNext;

	/// <summary>
	/// True while ShowText is typing; cleared wherever typing ends or is stopped.
	/// </summary>
	private bool isShowTextProgress;

	/// <summary>
	/// Line set by ShowLine and read by EndOfLine and AnimScaleFinish.
	/// </summary>
	private Line _line;
	private MenuManager _menuManager;
    /// <summary>
    /// Anchored position captured in Awake and restored when SetPosition parks the box on the Talk
    /// panel.
    /// </summary>
    private Vector2 initialPos;

	void Awake()
	{
		_menuManager = GameObject.Find("Canvas").GetComponent<MenuManager>();
		_storyManager = GameObject.Find ("Aplikacija").GetComponent<StoryManager> ();
		// Registers itself on StoryManager, so StoryManager uses whichever TextBox woke last.
		_storyManager._textBox = this;
		_actorManager = GameObject.Find("Aplikacija").GetComponent<ActorManager>();
		textLine = transform.FindChild ("Text").GetComponent<Text>();
		btnEndOfLine = transform.parent.FindChild("ButtonEOL").GetComponent<Button>();
		btnNext = transform.parent.FindChild("ButtonNext").GetComponent<Button>();

		// Text is right-aligned for "_ar" and "_ir" and left-aligned otherwise.
		if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir") 
		{
			this.textLine.alignment = TextAnchor.UpperRight;

		} 
		else 
		{
			this.textLine.alignment = TextAnchor.UpperLeft;
		}

        initialPos = gameObject.GetComponent<RectTransform>().anchoredPosition;


    }

	void Start()
	{
		btnEndOfLine.gameObject.SetActive(false);
		btnNext.gameObject.SetActive(false);

	}

	/// <summary>
	/// Started by name, so StopCoroutine("ShowText") elsewhere can end it.
	/// </summary>
	private IEnumerator ShowText(object lineO)
	{
        // A new request made while typing is dropped, not queued.
        if (isShowTextProgress)
        {
            yield break;
		}

        ShowTextStarted();
		string line = (string)lineO;

		textLine.text = string.Empty;
        if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")
        {
            // Each row is revealed from its end: for a row "abc" the steps are "c", "bc", "abc",
            // with earlier rows kept above.
            string[] rows = line.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
			string oldStr = string.Empty;
			foreach (string row in rows) 
			{
				for (int i = 1; i <= row.Length; i++)
				{
					textLine.text = oldStr + row.Substring (row.Length - i, i);
					yield return new WaitForSeconds(.03f);
				}
				oldStr = textLine.text;
				oldStr += Environment.NewLine;
				textLine.text = oldStr;
				yield return new WaitForSeconds(.03f);
			}
        }
        else
        {
            // At 0.03 seconds per character, a 40-character line takes about 1.2 seconds.
            for (int i = 1; i <= line.Length; i++)
            {
                textLine.text = line.Substring(0, i);
                yield return new WaitForSeconds(.03f);
            }
        }

		ShowTextEnded();
	}

	private void ShowTextStarted()
	{
		isShowTextProgress = true;
		btnEndOfLine.gameObject.SetActive(true);
		btnNext.gameObject.SetActive(false);

		_actorManager.AnimationNaratorSet(true);

	}

	private void ShowTextEnded()
	{
		btnEndOfLine.gameObject.SetActive(false);
		btnNext.gameObject.SetActive(true);
		isShowTextProgress = false;

		_actorManager.AnimationNaratorSet(false);
	}

	public void SetText(string strText)
	{
		// Shows the text at once without touching the buttons.
		StopCoroutine ("ShowText");
		textLine.text = FormatLine(strText);
        isShowTextProgress = false;
	}

    public void EndOfLine()
    {
		// _line must have been set by ShowLine before this runs.
		StopCoroutine("ShowText");

		textLine.text = FormatLine (_line.textLine);
        
        isShowTextProgress = false;
        btnEndOfLine.gameObject.SetActive(false);
        btnNext.gameObject.SetActive(true);

        _actorManager.AnimationNaratorSet(false);
    }

	public void Next()
	{
		textLine.text = string.Empty;
		SoundManager.StopAllEffect();
		btnNext.gameObject.SetActive(false);
		// Sound effects stop before the next line starts.
		_storyManager.Next();
	}

	public void ShowLine(Line tempLine)
	{
		_line = tempLine;
	}

	/// <summary>
	/// Starts typing the stored line; when no line was stored yet, only SetColor runs.
	/// </summary>
	public void AnimScaleFinish()
	{
		// pokretanje pisanja na promenu linije
		if(_line != null)
			StartCoroutine("ShowText", FormatLine(_line.textLine));

        SetColor();

    }

	public void SetPosition(Transform actor)
	{
		// Null parks the box on the Talk panel, restores initialPos, and ends any typing with Next
		// shown.
		if (actor == null)
		{
			Debug.Log ("SET POSITION!!!!!!");
			transform.SetParent (GameObject.Find ("Canvas/Panel/Talk").transform, false);
			transform.SetAsLastSibling ();
            gameObject.GetComponent<RectTransform>().anchoredPosition = initialPos;
			StopCoroutine ("ShowText");
			isShowTextProgress = false;
			btnEndOfLine.gameObject.SetActive (false);
			btnNext.gameObject.SetActive (true);
			return;
		}
		Debug.Log ("!!!!!!!!! public void SetPosition(actor = " + actor.name + " )");
		// A non-null actor moves the box under its "HolderTexBox/PositionTexBox" at (0,0).
		transform.SetParent (actor.FindChild("HolderTexBox/PositionTexBox"));
		transform.SetAsLastSibling ();
		gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
		// When no open animation is played, typing starts here directly.
		bool doAnim = _menuManager.PlayOpenSingleAnimaton (gameObject.GetComponent<Animator>());
		if (!doAnim)
		{
			AnimScaleFinish ();
		}
        else
        {
            SetColor();
        }
	}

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
                    if (lineLength + wordToVerify.Length < maxLength)
                    {
                        lineLength += wordToVerify.Length + 1;
                    }
                    else
                    {
                        newText += Environment.NewLine;
                        lineLength = wordToVerify.Length + 1;
                    }
                    newText += i == singleWords.Length - 1 ? wordToVerify : wordToVerify + " ";
                }
            }
        }
        else
        {
            newText = strLine;
        }

        if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")
        {
            newText = ArabicFixer.Fix(newText, false, false);
        }

        return newText;
    }

    private void SetColor()
    {
    }

	public void CheckCloud(string strAnimActor)
	{
		// Only "SelfCloud" hides shadow, side and paper; any other value shows them.
		if(strAnimActor == "SelfCloud")
		{
			transform.FindChild("Shadow").gameObject.SetActive(false);
			transform.FindChild("SideR").gameObject.SetActive(false);
			transform.FindChild("Paper").gameObject.SetActive(false);
		}
		else
		{
			transform.FindChild("Shadow").gameObject.SetActive(true);
			transform.FindChild("SideR").gameObject.SetActive(true);
			transform.FindChild("Paper").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Returns true as soon as one space character is found: "a b" gives true, "ab" and "" give
	/// false, and tabs do not count.
	/// </summary>
	public static bool IsWhitespace(string str)
	{
		bool isWhitespace = false;
		for(int i = 0; i < str.Length; i++)
		{
			if (str.Substring(i, 1) == " ")
			{
				isWhitespace = true;
				break;
			}
		}
		return isWhitespace;
	}
}
