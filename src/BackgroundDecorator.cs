/*
 * Shows a background sprite loaded from Resources under "Texture/Backgrounds/" and saves its name
 * in PlayerPrefs, so Awake can restore the last choice. A missing sprite logs an error and leaves
 * both the image and the saved name unchanged. The native-ad holder is looked up in Awake before
 * the restore. It is hidden on a successful change only when asked and only when it is visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundDecorator : MonoBehaviour
{
    public GameObject backgroundImage;
    private NativeAdDecorator nativeAdDecorator;

    // Use this for initialization
    void Awake()
    {
        nativeAdDecorator = GameObject.Find("Canvas/Panel/NativeAdsHolder").GetComponent<NativeAdDecorator>();
        if (PlayerPrefs.HasKey("bgTexName"))
        {
            Debug.Log("BG DECORATOR ZOVE SET BG!");
            this.SetBackground(PlayerPrefs.GetString("bgTexName"),false);
        }
    }
    /// <summary>
    /// Counts SetBackground calls, including the restore in Awake; it is read only by the log line.
    /// </summary>
    public int firstTimeSet = 0;
    public void SetBackground(string bgTexName,bool hideNativeAds)
    {
        firstTimeSet++;
        Debug.Log("SET BACKGROUND!" + firstTimeSet);
        Sprite bgSprite = Resources.Load<Sprite>("Texture/Backgrounds/" + bgTexName);
        if (bgSprite != null)
        {
            backgroundImage.GetComponent<Image>().sprite = bgSprite;
            PlayerPrefs.SetString("bgTexName", bgTexName);
            PlayerPrefs.Save();
            if (nativeAdDecorator.visible && hideNativeAds)
            {
                Debug.Log("BG MANAGER CALLS HIDE NATIVE");
                nativeAdDecorator.HideNativeAd();
            }
        }
        else
        {
            Debug.LogError("BACKGROUND CANT BE SET SPRITE WAS NULL: " + bgTexName);

        }
    }
}
