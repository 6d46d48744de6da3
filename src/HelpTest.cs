using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ovo je klasa u kojoj se sve stavlja kada je testiranje. Ovde se nalaze, neke pomocne stvari za debagovanje. Ovo je alat koji treba da pomogne da se brze debaguje...
/// </summary>
public class HelpTest : MonoBehaviour 
{
    public int experience;
    private Button chapBtn;
    private static int chapNum = 0;

    /// <summary>
    /// Brise sve sacuvane podatke igrice (PlayerPrefs).
    /// </summary>
    public static void ResetPlayerPrefs()
    {
        Debug.Log("ResetPlayerPrefs");
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Samo ispisuje poruku o otkljucavanju svih levela.
    /// </summary>
    public static void UnlockAll()
    {
        Debug.Log("!!!Unlock All!!!");
    }

    /// <summary>
    /// Samo ispisuje poruku da su svi daily rewards zavrseni.
    /// </summary>
    public static void DailyRewardAllFinished()
    {
        Debug.Log("!!! DailyRewardsAll !!!");
    }

    /// <summary>
    /// Hvata screenshoot celog ekrana i cuva ga u folder DataSave
    /// </summary>
    public static void SaveScreenShoot()
    {
        // https://answers.unity.com/questions/22954/how-to-save-a-picture-take-screenshot-from-a-camer.html
        string path = Application.dataPath + @"/DataSave";
        // Screenshots go into a DataSave folder under Application.dataPath, which is created on
        // first use so the capture has a folder to write into.
        if(!System.IO.Directory.Exists(path))
        {
            System.IO.Directory.CreateDirectory(path);
        }
        
        // The file name is built from the local time down to the second, so two captures within
        // the same second get the same name.
        string name = Application.dataPath + @"/DataSave/scr_" + System.DateTime.Now.Year + "_" + System.DateTime.Now.Month + "_" + System.DateTime.Now.Day + "_" + System.DateTime.Now.Hour + "_" + System.DateTime.Now.Minute + "_" + System.DateTime.Now.Second + ".png";

        // The screenshot is written by the engine later in the frame, so the file may not exist
        // yet when the log line runs.
        Application.CaptureScreenshot(name);
        Debug.Log("--- TakeScreenShot : " + name);
    }

    /// <summary>
    /// Dodaje skriptu, koja se ponasa kao wrapper oko svih elemenata koji ne treba da budu "zahvatljivi" nego samo slajduju scrol bar. Da bi se ne vrsilo rotiranje modela.
    /// </summary>
    public static void AddScriptToGuiElements(GameObject root)
    {
        // https://stackoverflow.com/questions/38037607/get-all-child-game-objects-from-a-game-object-using-a-method
        foreach (Transform child in root.transform)
        {
            GameObject childGameObject = child.gameObject;
            // Only children that carry a Button, Slider, ScrollRect or Scrollbar get the
            // ScrollBarDisableRotOfModel component; other children are still searched.
            if (childGameObject.transform.GetComponent<Button>() != null || childGameObject.transform.GetComponent<Slider>() != null || childGameObject.transform.GetComponent<ScrollRect>() != null || childGameObject.transform.GetComponent<Scrollbar>() != null)
            {
                childGameObject.AddComponent<ScrollBarDisableRotOfModel>();
            }
            // The recursion walks the whole hierarchy under root, so nested controls are found at
            // any depth; root itself is never checked.
            AddScriptToGuiElements(childGameObject);
        }
    }

    /// <summary>
    /// Postavlja trenutnu scenu da bude scena koja ce se ucitati....
    /// </summary>
    /// <param name="btnSceneIndex"></param>
    public void SetNextSceneParam(GameObject btnSceneIndex)
    {
        // The button's GameObject name must be a plain integer, since int.Parse throws on any
        // other name.
        int index = int.Parse(btnSceneIndex.name);

        // The chapter comes from the shared static chapNum that SetChapNum toggles, not from the
        // button.
        GlobalVariables.storyBook.SetCurrentChapter(chapNum);
        GlobalVariables.storyBook.SetCurrentScene(index);

        // Every jump starts the scene from its first story item and first line, and -1 means no
        // answer has been picked yet.
        GlobalVariables.storyBook.SetCurrentStoryItem(0);
        GlobalVariables.storyBook.SetCurrentAnswerIndex(-1);
        GlobalVariables.storyBook.SetCurrentLine(0);

        // The same position is written to PlayerPrefs under the same keys, so it is kept after a
        // restart.
        PlayerPrefs.SetInt("currentChapter", chapNum);
        PlayerPrefs.SetInt("currentScene", index);

        PlayerPrefs.SetInt("currentStoryItem", 0);
        PlayerPrefs.SetInt("currentAnswer", -1);
        PlayerPrefs.SetInt("currentLine", 0);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Menja trenutnu listu zbog debagovanja
    /// </summary>
    /// <param name="index"></param>
    public void SetNextSceneIndex(int index)
    {
        // Unlike SetNextSceneParam, this always jumps into chapter 0.
        GlobalVariables.storyBook.SetCurrentChapter(0);
        GlobalVariables.storyBook.SetCurrentScene(index);

        GlobalVariables.storyBook.SetCurrentStoryItem(0);
        GlobalVariables.storyBook.SetCurrentAnswerIndex(-1);
        GlobalVariables.storyBook.SetCurrentLine(0);

        PlayerPrefs.SetInt("currentChapter", 0);
        PlayerPrefs.SetInt("currentScene", index);

        PlayerPrefs.SetInt("currentStoryItem", 0);
        PlayerPrefs.SetInt("currentAnswer", -1);
        PlayerPrefs.SetInt("currentLine", 0);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Testiranje da se omoguci promena chapte
    /// </summary>
    public void SetChapNum()
    {
        // chapNum only toggles between 0 and 1, so the label only ever reads "Chapter 1" or
        // "Chapter 2".
        chapNum = (chapNum + 1) % 2;
        // chapBtn is the Button on this object, taken in Awake.
        chapBtn.GetComponentInChildren<Text>().text = "Chapter " + (chapNum + 1);
    }

    void Awake()
    {
        chapBtn = GetComponent<Button>();
    }
}
