/*
 * Shows a native ad inside a scrolling item. When the SpriteRenderer comes into view,
 * CheckAndLoadAd clears the old content, releases the previous NativeAd and requests a new one;
 * the callbacks then fill in the text, start the image downloads and switch children. OnGUI copies
 * the downloaded sprites into the Image fields as they appear. The first child holds the ad. In
 * dual mode the second child is shown on failure and the third when the item leaves view; without
 * dualAd, the second child covers the off-screen case.
 */
using AudienceNetwork;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(SpriteRenderer))]
public class FacebookNativeAdScroll : MonoBehaviour {

    private NativeAd nativeAd;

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

    [Header("DualAd variables:")]
    public bool dualAd;
    public string dualAdURL;

    [Header("AdChoices object:")]
    public AdChoices adChoices;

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

        if (nativeAd != null && nativeAd.AdChoicesImage != null)
        {
            adChoices.SetNativeAd(nativeAd);
        }
    }

    public void CheckAndLoadAd()
    {

        // With ads removed, no request is made and the item keeps whichever children are active.
        if (ZenvirixAndroidInApps.STATUS_REMOVEADS)
        {
            return;
        }

        // Any NativeAdHandler component on this object is destroyed before the new ad registers
        // the object for impressions.
        if (GetComponent<NativeAdHandler>() != null)
        {
            Destroy(GetComponent<NativeAdHandler>());
        }

        // The old content is cleared first, so the item shows nothing from the previous ad while
        // the new one loads.
        if (coverImage != null)
        {
            coverImage.sprite = null;
        }
        if (iconImage != null)
        {
            iconImage.sprite = null;
        }

        title.text = string.Empty;
        callToAction.text = string.Empty;

        adChoices.ResetNativeAd();

        // The ad of an earlier call is released before this request takes its place.
        if (this.nativeAd)
        {
            this.nativeAd.Dispose();
        }

        // The local shadows the field so the callbacks below keep this request even after a later
        // call replaces the field; a request that was replaced changes nothing.
        NativeAd nativeAd = new NativeAd(placementID);
        this.nativeAd = nativeAd;

        nativeAd.RegisterGameObjectForImpression(this.gameObject, new Button[] {
            callToActionButton,
        });

        nativeAd.NativeAdDidLoad = delegate () {

            // Checks that this request is still the current one and that the object is active,
            // because coroutines cannot start on an inactive object.
            if (this.nativeAd == nativeAd && this.gameObject.activeInHierarchy)
            {
                StartCoroutine(nativeAd.LoadIconImage(nativeAd.IconImageURL));
                StartCoroutine(nativeAd.LoadCoverImage(nativeAd.CoverImageURL));
                StartCoroutine(nativeAd.LoadAdChoicesImage(nativeAd.AdChoicesImageURL));

                title.text = nativeAd.Title;
                callToAction.text = nativeAd.CallToAction;

                AdLoaded();
            }
        };

        nativeAd.NativeAdDidFailWithError = delegate (string error) {
            Debug.Log("Native ad failed to load with error: " + error);
            if (this.nativeAd == nativeAd)
            {
                // On failure in dual mode, the second child is shown. Without dualAd, both of the
                // first two children are hidden.
                ZenvirixAdLoaded();
            }
        };

        nativeAd.NativeAdWillLogImpression = delegate () {
            Debug.Log("Native ad logged impression.");
        };

        nativeAd.NativeAdDidClick = delegate () {
            Debug.Log("Native ad clicked.");
        };

        nativeAd.LoadAd();

    }

    /// <summary>
    /// Shows the ad child. In dual mode the second and third children are hidden; otherwise only
    /// the second is touched.
    /// </summary>
    public void AdLoaded()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        if (dualAd)
        {
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
        }
        else
        {
            transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    public void ZenvirixAdLoaded()
    {
        transform.GetChild(0).gameObject.SetActive(false);
        if (dualAd)
        {
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(false);
        }
        else
        {
            transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    void OnBecameVisible()
    {
        // Every time the item comes into view, a fresh ad is requested; no earlier load is reused.
        CheckAndLoadAd();
    }

    void OnBecameInvisible()
    {
        // Going off screen shows the placeholder child, which is the third in dual mode and the
        // second otherwise. A request still in flight is not cancelled here.
        transform.GetChild(0).gameObject.SetActive(false);
        if (dualAd)
        {
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(1).gameObject.SetActive(true);
        }
    }

    public void GoToMarket()
    {
        Application.OpenURL(dualAdURL);
    }

    /// <summary>
    /// Leaves the children in the same state as going off screen does.
    /// </summary>
    public void RemoveAdCompletly()
    {
        transform.GetChild(0).gameObject.SetActive(false);
        if (dualAd)
        {
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(1).gameObject.SetActive(true);
        }
    }

    public void LoadAdIfVisible()
    {
        // Loads only while the sprite renderer is seen by some camera, which in the editor
        // includes the scene view.
        if (GetComponent<SpriteRenderer>().isVisible)
        {
            CheckAndLoadAd();
        }
    }

    public void LoadAdIfVisibleWithDelay(float delay)
    {
        // Waits for the given delay, then loads only if still visible. The wait is dropped if the
        // object is deactivated first.
        StartCoroutine(LoadAdWithDelayCoroutine(delay));
    }

    IEnumerator LoadAdWithDelayCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);

        LoadAdIfVisible();
    }

}
