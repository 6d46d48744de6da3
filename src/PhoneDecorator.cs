/*
 * Drives the phone display. After each public call exactly one of two views is active: the photo
 * or the message. SetPhoto loads an event texture from Resources and remembers its name so the
 * same photo is not loaded again. SetCaller sets the caller icon from actorMap, falling back to
 * the stored "StoryCondition" when no name is given. FormatLine inserts the player's name, wraps
 * the text to a line width that depends on the language, and shapes Arabic and Persian text.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class PhoneDecorator : MonoBehaviour
{
    public GameObject photo;
    public GameObject message;
    public Text msgText;
    public Image callerImage;
    public NameIconMapping[] actorMap;

    private string textureName = string.Empty;
    private string messageText = string.Empty;

    void Start()
    {
    }

    public void SetPhoto(string texName)
    {
        // A failed load keeps the previous texture and name, but the photo view is still shown.
        if (textureName != texName)
        {
            Texture2D tex = Resources.Load<Texture2D>("Texture/Events/" + texName);
            if (tex != null)
            {
                photo.GetComponent<RawImage>().texture = tex;
                textureName = texName;
            }
        }
        photo.SetActive(true);
        message.SetActive(false);
    }

    public void SetMessage(string text)
    {
        msgText.text = FormatLine(text);
        photo.SetActive(false);
        message.SetActive(true);
    }

    public void SetCaller(string actorName)
    {
        string cond = string.Empty;
        if (PlayerPrefs.HasKey("StoryCondition"))
        {
            cond = PlayerPrefs.GetString("StoryCondition");
        }
        string actor = string.Empty;
        // An explicit name wins over the stored condition. When both are empty, an error is
        // logged, the old icon stays, and the message view opens anyway.
        if (string.IsNullOrEmpty(actorName))
        {
            actor = cond;
        }
        else
        {
            actor = actorName;
        }
        if (!string.IsNullOrEmpty(actor))
        {
            callerImage.sprite = actorMap[FindIconIndex(actor)].image;
        }
        else
        {
            Debug.LogError("NO ACTOR SET");
        }
        Debug.Log("SET CALLER DECORATION!");
        photo.SetActive(false);
        message.SetActive(true);
    }

    private string FormatLine(string strLine)
    {
        // Worked example at width 14 for "Meet me at the gym now": the running counts are 5, 8 and
        // 11, then 11+3 is not below 14, so "the" starts a new line. Each word except the last
        // gets a trailing space, so the result is "Meet me at " + newline + "the gym now".
        // Existing line breaks in the input are dropped by the split.
        int MaxLineCharNum = 14;
        if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")
        {
            MaxLineCharNum = 40;
        }

        string formatedLine = string.Empty;
        strLine = strLine.Replace("****", GlobalVariables.strMyName);
        if (strLine.Length > MaxLineCharNum)
        {
            string[] words = strLine.Split(new[] { ' ', '\t', '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
            int numOfChars = 0;
            for (int i = 0; i < words.Length; i++)
            {
                string s = words[i];
                if (words[i] != " ")
                {
                    if (numOfChars + s.Length < MaxLineCharNum)
                    {
                        numOfChars = numOfChars + s.Length + 1;
                    }
                    else
                    {
                        formatedLine += System.Environment.NewLine;
                        numOfChars = s.Length + 1;
                    }
                    formatedLine = formatedLine + ((i == words.Length - 1) ? s : s + " ");
                }
            }
        }
        else
        {
            formatedLine = strLine;
        }

        if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")
        {
            // Shaping runs after wrapping, so the breaks are placed using the unshaped text.
            formatedLine = ArabicFixer.Fix(formatedLine, false, false);
        }
        return formatedLine;
    }

    private int FindIconIndex(string name)
    {
        // Returns 0 when no name matches. For duplicate names the last match wins.
        int index = 0;
        for (int i = 0; i < actorMap.Length; i++)
        {
            if (actorMap[i].actorName == name)
            {
                index = i;
            }
        }
        return index;
    }
}
