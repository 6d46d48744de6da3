/*
 * Drives one native ad panel. LoadAd creates a NativeAd for placementID and wires its callbacks;
 * on load, the callback fills the title and call-to-action text and starts coroutines that
 * download the icon, cover and ad-choices images, and OnGUI then copies those images into the
 * Image fields. The ad is shown and hidden by toggling children: the first child holds the ad, and
 * with dualAd the second child is shown while the ad is hidden. When
 * ZenvirixAndroidInApps.STATUS_REMOVEADS is set, the object is switched off or the methods that
 * check the flag do nothing. Outside scroll mode, each LoadAd schedules itself again, so the ad
 * keeps refreshing until CancelLoading stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using AudienceNetwork;
using UnityEngine.UI;

[RequireComponent (typeof(CanvasRenderer))]
[RequireComponent (typeof(RectTransform))]

public class FacebookNativeAd : MonoBehaviour {

    private NativeAd nativeAd;
    /// <summary>
    /// In scroll mode a successful load is kept: later LoadAd calls only show the panel again, and
    /// no timed reload is scheduled.
    /// </summary>
    public bool isScroll;
    public string placementID;

    [Header("Text:")]
    public Text title;

    [Header("Images:")]
    public bool hasCoverImage;
    public Image coverImage;
    public Image iconImage;

    [Header("Buttons:")]
    public Text callToAction;
    public Button callToActionButton;
    
    [Header("Ad Choices:")]
    [SerializeField] private AdChoices adChoices;

    public Sprite dualAdDefaultSprite;
    public string dualAdDefaultTitle;
    public bool dualAd;

    public bool isVisible;
    public bool loadOnAwake;
    /// <summary>
    /// Set only in scroll mode once an ad has loaded. Nothing here clears it, so from then on
    /// LoadAd only re-shows the panel.
    /// </summary>
    private bool adLoaded;

    public Sprite defaultEmptySprite;

    private void Awake()
    {
        Debug.Log("Unity Native ad ready to load.");

        if (ZenvirixAndroidInApps.STATUS_REMOVEADS)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            if (loadOnAwake)
            {
                LoadAd();
            }
        }
    }

    /// <summary>
    /// The images arrive from coroutines after the load callback, so this polls on every GUI event
    /// and copies each sprite once the NativeAd exposes it. The ad-choices view gets the ad only
    /// after its image exists.
    /// </summary>
    void OnGUI()
    {

        if (hasCoverImage && nativeAd != null && nativeAd.CoverImage != null)
        {
            coverImage.sprite = nativeAd.CoverImage;
        }
        if (nativeAd != null && nativeAd.IconImage != null)
        {
            iconImage.sprite = nativeAd.IconImage;
        }

        if(nativeAd != null && nativeAd.AdChoicesImage != null)
        {
            adChoices.SetNativeAd(nativeAd);
        }
    }

    void OnDestroy()
    {
        if (nativeAd)
        {
            nativeAd.Dispose();
        }

        Debug.Log("Unity NativeAdTest was destroyed!");
    }

    public void LoadAd()
    {
        // In scroll mode, an ad that has already loaded is shown again at once and no new request
        // is made.
        if (isScroll)
        {
            if (adLoaded)
            {
                ShowNativeAd();
                return;
            }
        }

        Debug.Log("Unity Native LoadAd");

        if (ZenvirixAndroidInApps.STATUS_REMOVEADS)
        {
            return;
        }

        // The ad of an earlier request is released before this one takes its place.
        if (this.nativeAd)
        {
            this.nativeAd.Dispose();
        }

        NativeAd nativeAd = new NativeAd(placementID);
        this.nativeAd = nativeAd;
        // Set delegates to get notified on changes or when the user interacts with the ad. 
        nativeAd.RegisterGameObjectForImpression(this.gameObject, new Button[] {
            callToActionButton,
        });
        // If the object is inactive when the load finishes, nothing is filled in or shown, because
        // coroutines cannot start on an inactive object.
        nativeAd.NativeAdDidLoad = delegate () {
            Debug.Log("Unity Native ad did load");
            
            if(this.gameObject.activeInHierarchy)
            {
                StartCoroutine(nativeAd.LoadIconImage(nativeAd.IconImageURL));
                StartCoroutine(nativeAd.LoadCoverImage(nativeAd.CoverImageURL));
                StartCoroutine(nativeAd.LoadAdChoicesImage(nativeAd.AdChoicesImageURL));

                title.text = nativeAd.Title;
                callToAction.text = nativeAd.CallToAction;

                if (isScroll)
                {
                    adLoaded = true;
                }

                ShowNativeAd();
            }
        };
        nativeAd.NativeAdDidFailWithError = delegate (string error) {
            Debug.Log("Unity Native ad failed to load with error: " + error);
            // Hiding on failure also cancels the pending timed reload.
            HideNativeAd();
        };
        nativeAd.NativeAdWillLogImpression = delegate () {
            Debug.Log("Unity Native ad logged impression.");
        };
        nativeAd.NativeAdDidClick = delegate () {
            Debug.Log("Unity Native ad clicked.");
        };

        // Initiate a request to load an ad.
        if (!ZenvirixAndroidInApps.STATUS_REMOVEADS)
        {
            this.nativeAd.LoadAd();

            if (!isScroll)
            {
                // LoadAd reschedules itself every 15 seconds, and each call makes a new request.
                // The chain only stops when CancelInvoke runs.
                Invoke("LoadAd", 15f);
            }
        }


    }

    public void CancelLoading()
    {
        Debug.Log("Unity Native ad cancel loading");
        // Stops only the pending timed reload. A request that was already sent still completes,
        // and its callbacks still run.
        CancelInvoke("LoadAd");
    }

    public void ShowNativeAd()
    {
        if (!ZenvirixAndroidInApps.STATUS_REMOVEADS)
        {
            Debug.Log("Unity Native ad show.");
            // The first child is the ad view. In dual mode the second child is the fallback, so it
            // is hidden while the ad shows.
            transform.GetChild(0).gameObject.SetActive(true);

            if (dualAd)
            {
                transform.GetChild(1).gameObject.SetActive(false);
            }
        }

    }

    public void HideNativeAd()
    {
        if (!ZenvirixAndroidInApps.STATUS_REMOVEADS)
        {
            Debug.Log("Unity Native ad hide native ad");
            
            // Stops the reload chain so a hidden panel does not keep requesting ads.
            CancelLoading();

            if (dualAd)
            {
                transform.GetChild(1).gameObject.SetActive(true);
            }
                transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    public void LoadAdWithDelay(float delay)
    {
        if (!ZenvirixAndroidInApps.STATUS_REMOVEADS)
        {
            // Unity stops coroutines when the object is deactivated, so a delayed load is dropped
            // if the object turns off during the wait.
            StartCoroutine(LoadAdWithDelayCoroutine(delay));
        }
    }

    IEnumerator LoadAdWithDelayCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);

        LoadAd();
    }

    public void GoToMarket()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.nativeadgame");
    }

    void OnBecameVisible()
    {
        if (!ZenvirixAndroidInApps.STATUS_REMOVEADS)
        {
            isVisible = true;
            LoadAd();
        }
    }

    void OnBecameInvisible()
    {
        if (!ZenvirixAndroidInApps.STATUS_REMOVEADS)
        {
            isVisible = false;
            CancelLoading();
            HideNativeAd();
        }
    }

    /// <summary>
    /// Leaving the hierarchy stops the reload chain and hides the panel.
    /// </summary>
    void OnDisable()
    {
        if (!ZenvirixAndroidInApps.STATUS_REMOVEADS)
        {
            isVisible = false;
            CancelLoading();
            HideNativeAd();
        }
    }

    void OnEnable()
    {
        if (ZenvirixAndroidInApps.STATUS_REMOVEADS)
        {
            // Re-enabling the object after ads are removed turns it straight back off.
            RemoveAdCompletly();
        }
    }

    /// <summary>
    /// Unlike HideNativeAd, this ignores the ads-removed flag and ends by deactivating the whole
    /// object.
    /// </summary>
    public void RemoveAdCompletly()
    {
        CancelLoading();

        transform.GetChild(0).gameObject.SetActive(false);
        if (dualAd)
        {
            transform.GetChild(1).gameObject.SetActive(false);
        }
        this.gameObject.SetActive(false);
        
    }

    public void HideAdUnderPopUp()
    {
        CancelLoading();
        
        transform.GetChild(0).gameObject.SetActive(false);
        if (dualAd)
        {
            transform.GetChild(1).gameObject.SetActive(false);
        }
        this.gameObject.SetActive(false);
    }

}
