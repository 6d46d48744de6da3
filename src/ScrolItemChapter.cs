using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One chapter's button outside the chapter list; its state is shown the way the list shows it.
/// </summary>
public class ScrolItemChapter : MonoBehaviour
{
    private StoryChapter chapter;

    public void SetData(StoryChapter data)
    {
        chapter = data;
        transform.Find("Chapter/Text").GetComponent<Text>().text = LanguageManager.chapter + " " + chapter.name;
        OnStatusChange();
    }

    public void OnStatusChange()
    {
        if (chapter == null)
            return;

        ChapterSelectionController chapterSelection = FindObjectOfType(typeof(ChapterSelectionController)) as ChapterSelectionController;
        if (chapterSelection == null)
        {
            Debug.Log("ScrolItemChapter: no ChapterSelectionController for chapter " + chapter.name);
            return;
        }
        chapterSelection.OnStatusChange(GetComponent<Button>(), chapter, GlobalVariables.storyBook.listChapter.IndexOf(chapter));
    }
}
