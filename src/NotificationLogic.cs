using UnityEngine;

/// <summary>
/// Time lock of each chapter. The seconds still to wait are kept as a number in a string under
/// "Notify_Time_Chapter_&lt;name&gt;" and counted down with game time while the game runs.
/// </summary>
public class NotificationLogic : MonoBehaviour
{
    private const string KeyPrefix = "Notify_Time_Chapter_";

    private static NotificationLogic instance;

    // Game time not yet taken off the counts; only whole seconds are taken off.
    private float elapsed = 0f;

    public static NotificationLogic Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(NotificationLogic)) as NotificationLogic;
            }
            return instance;
        }
    }

    void Awake()
    {
        // Kept across scene loads, so the counts go on during the story; the copy in a MainMenu
        // loaded again removes itself.
        if (Instance != this)
        {
            DestroyImmediate(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if (GlobalVariables.storyBook == null)
            return;

        elapsed += Time.deltaTime;
        int seconds = Mathf.FloorToInt(elapsed);
        if (seconds < 1)
            return;
        elapsed -= seconds;

        foreach (StoryChapter chapter in GlobalVariables.storyBook.listChapter)
        {
            if (chapter.state != GlobalEnum.ChapterStatus.FreeToUnlock)
                continue;

            int left = GetChapterTimeToUnlock(chapter.name);
            // A count already at 0 or below has finished and is not counted again.
            if (left <= 0)
                continue;

            left -= seconds;
            PlayerPrefs.SetString(KeyPrefix + chapter.name, left.ToString());
            if (left <= 0)
            {
                // The wait just ended: the chapter list plays the unlock animation for it.
                Debug.Log("CHAPTER TIME FINISHED " + chapter.name);
                PlayerPrefs.SetString("PlayChapterUnlockAnimation", chapter.name);
                PlayerPrefs.Save();
            }
        }
    }

    /// <summary>
    /// Seconds left until the chapter unlocks; without a saved count, the chapter's own wait.
    /// </summary>
    public int GetChapterTimeToUnlock(string name)
    {
        if (PlayerPrefs.HasKey(KeyPrefix + name))
            return int.Parse(PlayerPrefs.GetString(KeyPrefix + name));

        StoryChapter chapter = FindChapter(name);
        return chapter != null ? chapter.secondsToUnlock : 0;
    }

    public void SetTimeToUnlock(string name, int seconds)
    {
        PlayerPrefs.SetString(KeyPrefix + name, seconds.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// "hh:mm:ss", two digits each; hours past 99 get more digits. Below 0 shows as 00:00:00.
    /// </summary>
    public string GetFormatedTime(int seconds)
    {
        if (seconds < 0)
            seconds = 0;
        int hours = seconds / 3600;
        int minutes = (seconds % 3600) / 60;
        return hours.ToString("00") + ":" + minutes.ToString("00") + ":" + (seconds % 60).ToString("00");
    }

    /// <summary>
    /// Removes every chapter's saved count, so a reset story has no wait running.
    /// </summary>
    public void ResetAllData()
    {
        foreach (StoryChapter chapter in GlobalVariables.storyBook.listChapter)
        {
            PlayerPrefs.DeleteKey(KeyPrefix + chapter.name);
        }
        elapsed = 0f;
        PlayerPrefs.Save();
    }

    private StoryChapter FindChapter(string name)
    {
        if (GlobalVariables.storyBook == null)
            return null;
        foreach (StoryChapter chapter in GlobalVariables.storyBook.listChapter)
        {
            if (chapter.name == name)
                return chapter;
        }
        return null;
    }
}
