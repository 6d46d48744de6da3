/*
 * Builds the chapter selection list from GlobalVariables.storyBook, one button per chapter, and
 * styles each button by the chapter's state. Chapter names are numbers, and several methods
 * recover the name by splitting the button label on a space, so labels must stay in the form
 * "<chapter word> <name>". Reward-video time cuts per chapter are read once in Awake from an XML
 * rules file. A timer method reschedules itself every refreshrate seconds, unlocks FreeToUnlock
 * chapters whose wait is over, and plays the unlock popup when no other menu is open. When ads are
 * not removed, the native-ad holder sits at sibling index 1, so list positions from 1 up shift by
 * one.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Xml.Linq;
using UnityEngine.Events;

public class ChapterSelectionController : MonoBehaviour
{
    public GameObject chapterButtonPrefab;
    public GameObject chapterScrollHolder;
    public GameObject nativeAdHolder;
    public Sprite[] chapterIcons;
    /// <summary>
    /// Maps chapter name to reward seconds; for example, an entry "3#600" maps "3" to 600. A
    /// duplicate name makes Add throw.
    /// </summary>
    public Dictionary<string, int> rewardTimes;

    public GameObject messagePopup;
    public GameObject unlockPopup;
    public GameObject[] unlockParticleEmmiters;
    public GameObject dampingObject;

    /// <summary>
    /// Seconds between RefreshUnlockTime runs after the first run, which starts one second after
    /// LoadChapters.
    /// </summary>
    public float refreshrate = 60;

    /// <summary>
    /// The chapter whose wait is cut when the reward video succeeds; OnClick sets it for a
    /// FreeToUnlock chapter.
    /// </summary>
    private string chapterForRewardVideo = string.Empty;



    /// <summary>
    /// The scroll rect stays off until ActivateScrollRect runs two seconds after LoadChapters. The
    /// RewardVideo element's text is a "|"-separated list of "name#seconds" pairs, and each pair
    /// needs both parts or parsing throws.
    /// </summary>
    void Awake()
    {
        this.gameObject.GetComponent<ScrollRect>().enabled = false;
        rewardTimes = new Dictionary<string, int>();
        TextAsset bindData = Resources.Load("XML/MonetizationRules") as TextAsset;
        XElement xmlTiming = XElement.Parse(bindData.ToString());
        XElement frame = xmlTiming.Element("RewardVideo");
        string[] parsedTimes = frame.Value.Split('|');
        for (int i = 0; i < parsedTimes.Length; i++)
        {
            string[] oneValue = parsedTimes[i].Split('#');
            rewardTimes.Add(oneValue[0], int.Parse(oneValue[1]));
        }
    }

    // Use this for initialization
    void Start()
    {
        LoadChapters();
    }

    void CallScrollRect()
    {
        this.chapterScrollHolder.GetComponent<ScrollRectSnapController1>().SetUp(); 

    }

    void ActivateScrollRect()
    {
        if (nativeAdHolder != null)
        {
            nativeAdHolder.SetActive(true);
        }

       this.gameObject.GetComponent<ScrollRect>().enabled = true;
    }
    /// <summary>
    /// Removes all existing children first. Detaching each one before Destroy takes it out of
    /// childCount at once, because Destroy only takes effect at the end of the frame.
    /// </summary>
    public void LoadChapters()
    {
        List<GameObject> objs = new List<GameObject>();
        for (int i = 0; i < this.chapterScrollHolder.transform.childCount; i++)
        {
            objs.Add(this.chapterScrollHolder.transform.GetChild(i).gameObject);

        }
        for (int i = 0; i < objs.Count; i++)
        {
            objs[i].transform.SetParent(null);
            Destroy(objs[i].gameObject);
        }
        objs.Clear();
        ////Load  chapters

        int iter = 0;
        foreach (StoryChapter item in GlobalVariables.storyBook.listChapter)
        {

            GameObject obj = Instantiate(this.chapterButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;

            obj.GetComponent<RectTransform>().SetParent(this.chapterScrollHolder.GetComponent<RectTransform>(), false);
            // Icons are matched by position, so chapterIcons needs at least as many entries as
            // there are chapters.
            obj.transform.FindChild("Chapter_Img").GetComponent<Image>().sprite = chapterIcons[iter];

                obj.transform.FindChild("Chapter/Text").GetComponent<Text>().text = LanguageManager.chapter+" " + item.name;

            obj.SetActive(true);
            AddListener(obj.GetComponent<UnityEngine.UI.Button>(), item.name);
            OnStatusChange(obj.GetComponent<UnityEngine.UI.Button>(), item,iter);
            iter++;
        }
        // When ads are not removed, the holder moves into the list as the second child and stays
        // hidden until ActivateScrollRect shows it.
        if (!ZenvirixAndroidInApps.STATUS_REMOVEADS)
        {
            this.nativeAdHolder.SetActive(false);
            this.nativeAdHolder.transform.SetParent(this.chapterScrollHolder.GetComponent<RectTransform>(), false);
            this.nativeAdHolder.transform.SetSiblingIndex(1);
        }
        else
        {
            if(nativeAdHolder!=null)
            this.nativeAdHolder.SetActive(false);
        }

        // These delayed calls order the setup: snap points at 0.1 s, the first timer tick at 1 s,
        // and scrolling plus native ads at 2 s.
        Invoke("RefreshUnlockTime", 1);

        Invoke("CallScrollRect", 0.1f);
        Invoke("ActivateScrollRect", 2);

    }

    void AddListener(Button b, string value)
    {
        // value is a parameter, so each lambda keeps its own chapter name.
        b.onClick.AddListener(() => OnChapterClick(value));
    }

    void OnChapterClick(string chapterName)
    {
        Debug.Log("CHAPTER NAME " + chapterName);
        for (int i = 0; i < GlobalVariables.storyBook.listChapter.Count; i++)
        {
            if (GlobalVariables.storyBook.listChapter[i].name == chapterName)
            {
                this.OnClick(GlobalVariables.storyBook.listChapter[i]);
                break;
            }
        }
    }

    /// <summary>
    /// Only the Unlock and FreeToUnlock states react. An unlocked chapter is opened by its
    /// zero-based index, so name "2" selects index 1. Opening chapter "1" clears the finished-story
    /// flag and the story condition, and a pending unlock animation for the opened chapter is
    /// dropped. FreeToUnlock requests a reward video and records which chapter it is for.
    /// </summary>
    void OnClick(StoryChapter data)
    {
        Debug.Log("Klikno na ItemChapter " + data.name);
        switch (data.state)
        {
            case GlobalEnum.ChapterStatus.Unlock:
                GlobalVariables.SetChapterStory(int.Parse(data.name) - 1);
                GlobalVariables.isNextScene = 1;

                if (data.name == "1")
                {
                    if (PlayerPrefs.HasKey("storyWasFinished"))
                    {
                        PlayerPrefs.DeleteKey("storyWasFinished");
                        PlayerPrefs.SetString("StoryCondition", string.Empty);
                    }
                }

                string animationChapterToBePlayed = PlayerPrefs.HasKey("PlayChapterUnlockAnimation") ? PlayerPrefs.GetString("PlayChapterUnlockAnimation") : string.Empty;
                if (animationChapterToBePlayed == data.name)
                {
                    PlayerPrefs.DeleteKey("PlayChapterUnlockAnimation");
                }
                GameObject.Find("Canvas").GetComponent<ScenaControler>().GoToNextScene();
                break;
            case GlobalEnum.ChapterStatus.FreeToUnlock:
                chapterForRewardVideo = data.name;

                ZenvirixCMS.Instance.ShowVideoReward(5);

                break;
            case GlobalEnum.ChapterStatus.Lock:
                break;
            case GlobalEnum.ChapterStatus.End:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sets the lock icon, timer slider, video button and tint for each state. An unlocked chapter
    /// at or below the saved last finished chapter is marked completed and its Button component
    /// disabled; for example, a last finished "3" blocks chapters 1 to 3. Each FreeToUnlock chapter
    /// schedules FocusOnItem after a second, and every scheduled call reads the focusOnItem value
    /// set last.
    /// </summary>
    public void OnStatusChange(UnityEngine.UI.Button button, StoryChapter data, int index)
    {
        switch (data.state)
        {
            case GlobalEnum.ChapterStatus.Unlock:
                button.transform.FindChild("ImgLock").GetComponent<Image>().enabled = false;
                button.transform.FindChild("Slider").gameObject.SetActive(false);
                button.transform.FindChild("Slider/TextTime").gameObject.SetActive(false);
                button.transform.FindChild("ButtonWatchVideo").gameObject.SetActive(false);
                button.GetComponent<Image>().color = Color.white;

                Debug.Log("UNLOCK " + data.name);
                if (PlayerPrefs.HasKey("LastChapterFinished"))
                {
                    Debug.Log("BLOCK!");
                    int lastChapterFinished = int.Parse(PlayerPrefs.GetString("LastChapterFinished"));
                    int chapterNumber = int.Parse(data.name);

                    if (chapterNumber <= lastChapterFinished)
                    {
                        button.GetComponent<Button>().enabled = false;
                        button.transform.FindChild("ChapterCompleted").gameObject.SetActive(true);
                    }
                }

                break;


            case GlobalEnum.ChapterStatus.FreeToUnlock:
                button.transform.FindChild("ImgLock").GetComponent<Image>().enabled = true;
                button.transform.FindChild("Slider").gameObject.SetActive(true);
                button.transform.FindChild("Slider/TextTime").gameObject.SetActive(true);
                button.transform.FindChild("ButtonWatchVideo").gameObject.SetActive(true);
                button.GetComponent<Image>().color = Color.gray;

                Debug.Log("FREE TO UNLOCK " + data.name);
                focusOnItem = index;
                Invoke("FocusOnItem", 1);
              

                break;
            case GlobalEnum.ChapterStatus.Lock:
                button.transform.FindChild("ImgLock").GetComponent<Image>().enabled = true;
                button.transform.FindChild("Slider").gameObject.SetActive(false);
                button.transform.FindChild("Slider/TextTime").gameObject.SetActive(false);
                button.transform.FindChild("ButtonWatchVideo").gameObject.SetActive(false);
                button.GetComponent<Image>().color = Color.gray;
                
                Debug.Log("LOCK " + data.name);
                break;
            case GlobalEnum.ChapterStatus.End:
                button.interactable = false;
                button.transform.FindChild("ImgLock").GetComponent<Image>().enabled = false;
                button.transform.FindChild("Slider").gameObject.SetActive(false);
                button.transform.FindChild("Slider/TextTime").gameObject.SetActive(false);
                button.transform.FindChild("ButtonWatchVideo").gameObject.SetActive(false);
                button.GetComponent<Image>().color = Color.white;
                // This state reuses the chapter label for the closing text and hides the chapter
                // icon.
                button.transform.FindChild("Chapter/Text").GetComponent<Text>().text = LanguageManager.toBeContinue;

                button.transform.FindChild("Chapter_Img").GetComponent<Image>().enabled = false;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Skips the last child and any native-ad child, then matches the second word of each label to
    /// a chapter name. The unlock animation runs only for the chapter saved under
    /// PlayChapterUnlockAnimation, and only while every popup except MainMenu is hidden, so a
    /// blocked animation is tried again on the next tick.
    /// </summary>
    void RefreshUnlockTime()
    {
        string animationChapterToBePlayed = PlayerPrefs.HasKey("PlayChapterUnlockAnimation") ? PlayerPrefs.GetString("PlayChapterUnlockAnimation") : string.Empty;
        bool allPopUpsDisabled = this.AreAllPopUpsDisabled();

        for (int i = 0; i < this.chapterScrollHolder.transform.childCount-1; i++)
        {

            if (this.chapterScrollHolder.transform.GetChild(i).gameObject.activeInHierarchy && this.chapterScrollHolder.transform.GetChild(i).GetComponent<FacebookNativeAdScroll>() == null)
            {
                string[] values = this.chapterScrollHolder.transform.GetChild(i).FindChild("Chapter/Text").GetComponent<Text>().text.Split(' ');
                for (int j = 0; j < GlobalVariables.storyBook.listChapter.Count; j++)
                {
                    if (GlobalVariables.storyBook.listChapter[j].state == GlobalEnum.ChapterStatus.FreeToUnlock && GlobalVariables.storyBook.listChapter[j].name == values[1])
                    {
                        this.SetDurationTime(this.chapterScrollHolder.transform.GetChild(i).GetComponent<Button>(), GlobalVariables.storyBook.listChapter[j], j);
                    }

                    //should show unlock animation
                    if (!string.IsNullOrEmpty(animationChapterToBePlayed) && animationChapterToBePlayed == GlobalVariables.storyBook.listChapter[j].name && allPopUpsDisabled)
                    {
                        Debug.Log("REFRESH TIME CALLS UNLOCK ANIMATION");
                        this.PlayUnlockAnimation(this.chapterScrollHolder.transform.GetChild(i).GetComponent<Button>(), GlobalVariables.storyBook.listChapter[j], j);
                    }
                }
            }
        }
        Invoke("RefreshUnlockTime", refreshrate);
    }

    /// <summary>
    /// Returns true when none of MenuManager's disabledObjects is active, ignoring the one named
    /// MainMenu.
    /// </summary>
    bool AreAllPopUpsDisabled()
    {
        bool result = true;
        MenuManager menuManager = GameObject.Find("Canvas").GetComponent<MenuManager>();
        for (int d = 0; d < menuManager.disabledObjects.Length; d++)
        {

            if (menuManager.disabledObjects[d].activeInHierarchy && menuManager.disabledObjects[d].name != "MainMenu")
            {
                result = false;
                break;
            }
        }

        return result;
    }
    /// <summary>
    /// At zero or below, a chapter that is not yet unlocked is unlocked in the story book,
    /// restyled, and animated if no popup is open. Otherwise the label shows the formatted
    /// remaining time.
    /// </summary>
    public void SetDurationTime(Button button, StoryChapter data, int index)
    {
        NotificationLogic notificationLogic = GameObject.Find("NotificationLogic").GetComponent<NotificationLogic>();

        int remainingTimeInSeconds = notificationLogic.GetChapterTimeToUnlock(data.name);


        if (remainingTimeInSeconds <= 0)
        {
            //TIME FINISHED UNLOCK CHAPTER FINALLY

            if (data.state != GlobalEnum.ChapterStatus.Unlock)
            {
                Debug.Log("READY TO UNLOCK " + data.name);
                GlobalVariables.storyBook.SetChapterUnlock(data);
                this.OnStatusChange(button, data, index);
                bool allPopUpsDisabled = this.AreAllPopUpsDisabled();
                if (allPopUpsDisabled)
                {
                    Debug.Log("DURATION TIME CALLS UNLOCK ANIMATION");
                    this.PlayUnlockAnimation(button, data, index);
                }
            }
        }
        else
        {
            button.transform.FindChild("Slider/TextTime").GetComponent<Text>().text = notificationLogic.GetFormatedTime(remainingTimeInSeconds);

            // Progress is the elapsed share of secondsToUnlock, floored at 0.05. For example, 900
            // of 1000 seconds left gives 0.1, while 990 left gives 0.01, which is raised to 0.05.
            float progressValue = 1.0f - (float)remainingTimeInSeconds / data.secondsToUnlock;
            progressValue = progressValue < 0.05f ? 0.05f : progressValue;
            button.transform.FindChild("Slider").GetComponent<Slider>().value = progressValue;
            // Shows how much time a video cuts, which needs this chapter in rewardTimes or the
            // lookup throws.
            button.transform.FindChild("ButtonWatchVideo/TextRewardTime").GetComponent<Text>().text = "-"+notificationLogic.GetFormatedTime(this.rewardTimes[data.name]);

        }
    }

    /// <summary>
    /// Relabels chapter buttons in the current language, keeping the number after the space; the
    /// last child is treated as the closing entry.
    /// </summary>
    public void OnLanguageChanged()
    {
        for (int z = 0; z < this.chapterScrollHolder.transform.childCount; z++)
        {
            if (this.chapterScrollHolder.transform.GetChild(z).gameObject.activeInHierarchy && this.chapterScrollHolder.transform.GetChild(z).GetComponent<FacebookNativeAdScroll>() == null)
            {
                if (z != this.chapterScrollHolder.transform.childCount - 1)
                {
                    string[] tempText = this.chapterScrollHolder.transform.GetChild(z).FindChild("Chapter/Text").GetComponent<Text>().text.Split(' ');
                    this.chapterScrollHolder.transform.GetChild(z).FindChild("Chapter/Text").GetComponent<Text>().text = LanguageManager.chapter + " " + tempText[1];
                }
                else
                {
                    this.chapterScrollHolder.transform.GetChild(z).FindChild("Chapter/Text").GetComponent<Text>().text = LanguageManager.toBeContinue;
                }
            }
        }
    }

    /// <summary>
    /// Subtracts the chapter's reward seconds from its remaining wait; for example, 1000 seconds
    /// left and a 600 reward leaves 400.
    /// </summary>
    public void OnRewardAfterVideoSuccess()
    {
        NotificationLogic notificationLogic = GameObject.Find("NotificationLogic").GetComponent<NotificationLogic>();

        int remainingTimeInSeconds = notificationLogic.GetChapterTimeToUnlock(this.chapterForRewardVideo);

        int rewardTime = this.rewardTimes[this.chapterForRewardVideo];
        notificationLogic.SetTimeToUnlock(this.chapterForRewardVideo, remainingTimeInSeconds - rewardTime);
        Debug.Log("Time Added!");
    }

    /// <summary>
    /// Fills the shared message popup with the no-video text and opens it through MenuManager.
    /// </summary>
    public void OnRewardAfterVideoFail()
    {
        messagePopup.transform.FindChild("AnimationHolder/Body/ContentHolder/TextBG/TextMessage").gameObject.GetComponent<Text>().text = LanguageManager.messageNoVideo;
        GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(this.messagePopup);
    }

    /// <summary>
    /// Fills the popup with the chapter's icon and label, centres it horizontally and plays its
    /// animation. It then moves the list to the chapter and turns on the particle emitters. The
    /// pending-animation key is deleted so the animation plays only once.
    /// </summary>
    public void PlayUnlockAnimation(Button button, StoryChapter data, int index)
    {
        Debug.Log("ANIMATION GOT CALLED");
        this.unlockPopup.transform.FindChild("Chapter_Img").GetComponent<Image>().sprite = this.chapterIcons[index];
        if (data != null)
        {
            this.unlockPopup.transform.FindChild("Chapter/Text").GetComponent<Text>().text = LanguageManager.chapter + " " + data.name;
        }
        this.unlockPopup.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, this.unlockPopup.GetComponent<RectTransform>().anchoredPosition.y);

        this.unlockPopup.GetComponent<Animator>().Play("ChapterUnlocked");
        //HERE WE FIX NATIVE ADD INDEX
        int i = index;
        // When ads are not removed, the native-ad holder is child 1, so chapter indices from 1 up
        // sit one place further along; for example, chapter index 2 uses snap position 3.
        if (!ZenvirixAndroidInApps.STATUS_REMOVEADS && index>=1)
        {
            i++;
        }
        this.chapterScrollHolder.GetComponent<ScrollRectSnapController1>().currentCharacter = i;
        this.chapterScrollHolder.transform.localPosition = new Vector3(this.chapterScrollHolder.GetComponent<ScrollRectSnapController1>().snapPositions[i], this.chapterScrollHolder.transform.localPosition.y, this.chapterScrollHolder.transform.localPosition.z);

        this.chapterScrollHolder.GetComponent<ScrollRectSnapController1>().StopLerping();

        for (int j = 0; j < this.unlockParticleEmmiters.Length; j++)
        {
            this.unlockParticleEmmiters[j].gameObject.SetActive(true);
        }


        //reset that search pref animation
        PlayerPrefs.DeleteKey("PlayChapterUnlockAnimation");

    }

    public int focusOnItem = -1;

    /// <summary>
    /// Applies the same index shift as PlayUnlockAnimation. focusOnItem must have been set by
    /// OnStatusChange, because its starting value of -1 would index snapPositions out of range.
    /// </summary>
    void FocusOnItem()
    {
        int i = focusOnItem;
        if (!ZenvirixAndroidInApps.STATUS_REMOVEADS && focusOnItem >= 1)
        {
            i++;
        }
        this.chapterScrollHolder.GetComponent<ScrollRectSnapController1>().currentCharacter = i;
        this.chapterScrollHolder.transform.localPosition = new Vector3(this.chapterScrollHolder.GetComponent<ScrollRectSnapController1>().snapPositions[i], this.chapterScrollHolder.transform.localPosition.y, this.chapterScrollHolder.transform.localPosition.z);
        this.chapterScrollHolder.GetComponent<ScrollRectSnapController1>().StopLerping();

    }
}
