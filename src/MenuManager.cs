/*
 * Switches the scene's menus and pop-ups and keeps native ads hidden while a panel or pop-up
 * covers them. ShowMenu records the previous menu so ShowLastMenu can return to it, and
 * PlayOpenAnimation and PlayStopAnimation toggle animator-driven panels through the IsOpen bool,
 * remembering the last one for ShowLastAnimation. Opening a panel or pop-up hides the native ad
 * holders and closing one shows them again, unless STATUS_REMOVEADS is set. It also fills and
 * shows the message pop-up, starts scene loads and passes CrossPromotion interstitials to the
 * pop-up system.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// LastMenu is changed only by the ShowMenu(Menu) overload; the GameObject overload leaves it
    /// alone.
    /// </summary>
    public Menu CurrentMenu;
    public Menu LastMenu;
    /// <summary>
    /// The animator currently opened through PlayOpenAnimation, or null; lastOpenObject keeps the
    /// one closed most recently.
    /// </summary>
    [HideInInspector]
    public Animator openObject;
    public Animator lastOpenObject;
    /// <summary>
    /// Deactivated in Start, before the first menu is shown.
    /// </summary>
    public GameObject[] disabledObjects;
    public GameObject crossPromotionInterstitial;

    public Menu currentPopUpMenu;
    /// <summary>
    /// In the MainMenu scene only index 0 is reshown; in other scenes every holder is expected to
    /// carry a FacebookNativeAd.
    /// </summary>
    public GameObject[] nativeAdHolders;

    void Awake()
    {
        // The AudioSource is enabled or disabled from SoundManager.soundOn, which is read only
        // once, at Awake.
        if (gameObject.GetComponent<AudioSource>() != null)
        {
            gameObject.GetComponent<AudioSource>().enabled = SoundManager.soundOn;
        }
    }

    // Use this for initialization
    void Start()
    {
        if (disabledObjects != null)
        {
            for (int i = 0; i < disabledObjects.Length; i++)
            {
                disabledObjects[i].SetActive(false);
            }
        }

        // The menu passed in already equals CurrentMenu, so this switches only when that menu is
        // named MainMenu, and LastMenu becomes the same menu.
        ShowMenu(CurrentMenu);
    }

    public void ShowMenu(Menu menu)
    {
        if (menu != null)
        {
            // A menu that is already current is ignored unless it is named MainMenu; when
            // CurrentMenu is null the first test is already true, so its name is never read.
            if (CurrentMenu != menu || CurrentMenu.name == "MainMenu")
            {
                if (CurrentMenu != null)
                {
                    CurrentMenu.IsOpen = false;
                }
                // Calling ShowLastMenu twice therefore swaps back and forth between the same two
                // menus.
                LastMenu = CurrentMenu;
                CurrentMenu = menu;
                CurrentMenu.gameObject.SetActive(true);
                CurrentMenu.IsOpen = true;

                // Every qualifying switch in the MainMenu scene schedules a start interstitial 1.5
                // seconds later; ShowStartInterstitial then applies its own checks.
                if (Application.loadedLevelName == "MainMenu")
                {
                    if (!ZenvirixAndroidInApps.STATUS_REMOVEADS)
                    {
                        Invoke("ShowStartInterstitial", 1.5f);
                    }
                }
            }
        }
    }

    public void ShowLastMenu()
    {
        if (LastMenu != null)
        {
            ShowMenu(LastMenu);
        }
    }

    /// <summary>
    /// Reopens after GlobalVariables.timeForScrollRefresh seconds.
    /// </summary>
    IEnumerator PlayOpenCoroutine(Animator animator)
    {
        yield return new WaitForSeconds(GlobalVariables.timeForScrollRefresh);
        animator.SetBool("IsOpen", true);
    }

    public void PlayReOpenAnimation(Animator animator)
    {
        if (animator.GetBool("IsOpen"))
        {
            animator.SetBool("IsOpen", false);
            // Stopping by name works because the coroutine is also started by name; it cancels any
            // pending reopen on this component, even one for another animator.
            StopCoroutine("PlayOpenCoroutine");
            StartCoroutine("PlayOpenCoroutine", animator);
        }
        else
        {
            animator.SetBool("IsOpen", true);
        }  
    }

    /// <summary>
    /// Returns false and changes nothing when the panel is already open, and true when this call
    /// opened it.
    /// </summary>
    public bool PlayOpenSingleAnimaton(Animator animator)
    {
        if(animator.GetBool("IsOpen"))
        {
            return false;
        }
        else
        {
            animator.SetBool("IsOpen", true);
            return true;
        }
    }

    public void PlayStopSingleAnimaton(Animator animator)
    {
        animator.SetBool("IsOpen", false);
    }

    public void PlayOpenSingleAnimatonTrigger(Animator animator)
    {
        animator.SetTrigger("IsOpenTrigger");
    }

    /// <summary>
    /// Acts as a toggle: passing the animator that is already open closes it, while opening a
    /// different one first closes the current one and then hides native ads.
    /// </summary>
    public void PlayOpenAnimation(Animator animator)
    {
        if (openObject)
            Debug.Log("Animator " + openObject.gameObject.name);

        if (!animator.gameObject.activeSelf)
        {
            animator.gameObject.SetActive(true);
        }

        if (openObject != animator)
        {

            if (openObject != null)
            {
                PlayStopAnimation(openObject);
            }

            animator.SetBool("IsOpen", true);
            openObject = animator;
            HideNativeAds();
        }
        else
        {
            PlayStopAnimation(openObject);
        }
    }

    /// <summary>
    /// lastOpenObject takes openObject, not the argument, so after panel A closes,
    /// ShowLastAnimation reopens A; ads come back only if the animator really was open.
    /// </summary>
    public void PlayStopAnimation(Animator animator)
    {
        lastOpenObject = openObject;
        openObject = null;

        if (animator.GetBool("IsOpen"))
        {
            animator.SetBool("IsOpen", false);
            ShowNativeAds();
        }
    }

    /// <summary>
    /// True only while the current menu is named BuildMode2.
    /// </summary>
    public bool IsCurrentMenuEdit()
    {
        if (CurrentMenu.name == "BuildMode2")
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void ShowLastAnimation()
    {
        if (lastOpenObject != null)
        {
            PlayOpenAnimation(lastOpenObject);
        }
    }

    /// <summary>
    /// Full native ads are cancelled, hidden and deactivated; scroll-type ads are removed, but
    /// their holder stays active.
    /// </summary>
    public void HideNativeAds()
    {
        if (nativeAdHolders.Length > 0)
        {
            for (int i = 0; i < nativeAdHolders.Length; i++)
            {
                if (nativeAdHolders[i].GetComponent<FacebookNativeAd>() != null)
                {
                    nativeAdHolders[i].GetComponent<FacebookNativeAd>().CancelLoading();
                    nativeAdHolders[i].GetComponent<FacebookNativeAd>().HideNativeAd();
                    nativeAdHolders[i].SetActive(false);
                }
                else if (nativeAdHolders[i].GetComponent<FacebookNativeAdScroll>() != null)
                {
                    nativeAdHolders[i].GetComponent<FacebookNativeAdScroll>().RemoveAdCompletly();
                }
            }
        }
    }

    public void ShowNativeAds()
    {
        // Nothing is shown while STATUS_REMOVEADS is set.
        if (nativeAdHolders.Length > 0 && !ZenvirixAndroidInApps.STATUS_REMOVEADS)
        {
            if (Application.loadedLevelName == "MainMenu")
            {
                nativeAdHolders[0].SetActive(true);

                if (nativeAdHolders[0].GetComponent<FacebookNativeAdScroll>() != null)
                {
                    nativeAdHolders[0].GetComponent<FacebookNativeAdScroll>().LoadAdIfVisibleWithDelay(0.5f);
                }
            }
            else
            {
                for (int i = 0; i < nativeAdHolders.Length; i++)
                {
                    nativeAdHolders[i].SetActive(true);
                    nativeAdHolders[i].GetComponent<FacebookNativeAd>().LoadAd();
                }
            }
        }
    }

    /// <summary>
    /// Changes the active state only when it differs; a null argument is ignored.
    /// </summary>
    public void EnableObject(GameObject gameObject)
    {
        if (gameObject != null)
        {
            if(!gameObject.activeSelf)
            { 
                gameObject.SetActive(true);
            }
        }
    }

    public void DisableObject(GameObject gameObject)
    {
        if (gameObject != null)
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }
    }

    public void DisableButtonInteractable(Button button)
    {
        button.interactable = false;
    }

    public void LoadScene(string levelName)
    {
        // An empty name is logged instead of loaded, and load errors that throw are caught and
        // logged.
        if (levelName != string.Empty)
        {
            try
            {
                Application.LoadLevel(levelName);
            }
            catch(Exception e)
            {
                Debug.Log("Can't load scene: " + e.Message);
            }
        }
        else
        {
            Debug.Log("Can't load scene: Level name to set");
        }
    }

    public void LoadSceneAsync(string levelName)
    {
        if (levelName != string.Empty)
        {
            try
            {
                Application.LoadLevelAsync(levelName);
            }
            catch (Exception e)
            {
                Debug.Log("Can't load scene: " + e.Message);
            }
        }
        else
        {
            Debug.Log("Can't load scene: Level name to set");
        }
    }

    /// <summary>
    /// Unlike ShowMenu(Menu), this deactivates the old menu, has no same-menu check, leaves
    /// LastMenu unchanged and schedules no interstitial; the GameObject must carry a Menu.
    /// </summary>
    public void ShowMenu(GameObject menu)
    {
        if (CurrentMenu != null)
        {
            CurrentMenu.IsOpen = false;
            CurrentMenu.gameObject.SetActive(false);
        }
        CurrentMenu = menu.GetComponent<Menu>();
        menu.gameObject.SetActive(true);
        CurrentMenu.IsOpen = true;
    }

    public void CloseMenu(GameObject menu)
    {
        if (menu != null)
        {
            menu.GetComponent<Menu>().IsOpen = false;
            menu.SetActive(false);
        }
    }

    /// <summary>
    /// A pop-up already active in the hierarchy is left as it is, so repeated calls do not reset
    /// it.
    /// </summary>
    public void ShowPopUpMenu(GameObject menu)
    {
        if (menu.gameObject.activeInHierarchy)
            return;

        menu.gameObject.SetActive(true);
        currentPopUpMenu = menu.GetComponent<Menu>();
        currentPopUpMenu.IsOpen = true;
        HideNativeAds();
    }

    public void ClosePopUpMenu(GameObject menu)
    {
        // Only an open pop-up starts closing, so a second call during the 1.2 second delay does
        // nothing.
        if (menu.GetComponent<Menu>().IsOpen)
        {
            StartCoroutine("HidePopUp", menu);
        }
    }

    /// <summary>
    /// Clears IsOpen first, then waits 1.2 seconds before deactivating the object and reshowing
    /// native ads.
    /// </summary>
    IEnumerator HidePopUp(GameObject menu)
    {
        menu.GetComponent<Menu>().IsOpen = false;

        yield return new WaitForSeconds(1.2f);

        menu.gameObject.SetActive(false);
        ShowNativeAds();
    }

    public void ShowMessage(string message)
    {
        Debug.Log(message);
    }

    public void ShowStartInterstitial()
    {
        // Skipped when canShowInterstitial is false or startInterstitialVisible is true.
        if (!ZenvirixCMS.canShowInterstitial || ZenvirixCMS.startInterstitialVisible)
            return;

        if (CrossPromotion.Instance != null)
        {
            CrossPromotion.Instance.InitializeStartInterstitial();
            // Opened through the MenuManager on the object named Canvas, which may not be this
            // one.
            GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(crossPromotionInterstitial);
        }
    }

    /// <summary>
    /// Unlike the start variant, this checks no interstitial flags and opens through this
    /// MenuManager.
    /// </summary>
    public void ShowExitInterstitial()
    {
        if (CrossPromotion.Instance != null)
        {
            CrossPromotion.Instance.InitializeExitInterstitial();
            ShowPopUpMenu(crossPromotionInterstitial);
        }
    }

    /// <summary>
    /// Paths are relative to this object, which must have PopUps/PopUpMessage with the header and
    /// message Text children.
    /// </summary>
    public void ShowPopUpMessage(string messageTitleText, string messageText)
    {
        transform.Find("PopUps/PopUpMessage/AnimationHolder/Body/HeaderHolder/TextHeader").GetComponent<Text>().text = messageTitleText;
        transform.Find("PopUps/PopUpMessage/AnimationHolder/Body/ContentHolder/TextBG/TextMessage").GetComponent<Text>().text = messageText;

        ShowPopUpMenu(transform.Find("PopUps/PopUpMessage").gameObject);
    }

    /// <summary>
    /// Only sets the title; the pop-up is not opened.
    /// </summary>
    public void ShowPopUpMessageTitleText(string messageTitleText)
    {
        transform.Find("PopUps/PopUpMessage/AnimationHolder/Body/HeaderHolder/TextHeader").GetComponent<Text>().text = messageTitleText;
    }

    public void ShowPopUpMessageCustomMessageText(string messageText)
    {
        transform.Find("PopUps/PopUpMessage/AnimationHolder/Body/ContentHolder/TextBG/TextMessage").GetComponent<Text>().text = messageText;
        ShowPopUpMenu(transform.Find("PopUps/PopUpMessage").gameObject);
    }

    /// <summary>
    /// Writes the same Text objects as ShowPopUpMessage.
    /// </summary>
    public void ShowPopUpDialog(string dialogTitleText, string dialogMessageText)
    {
        transform.Find("PopUps/PopUpMessage/AnimationHolder/Body/HeaderHolder/TextHeader").GetComponent<Text>().text = dialogTitleText;
        transform.Find("PopUps/PopUpMessage/AnimationHolder/Body/ContentHolder/TextBG/TextMessage").GetComponent<Text>().text = dialogMessageText;

        ShowPopUpMenu(transform.Find("PopUps/PopUpMessage").gameObject);
    }

    public void ShowPopUpDialogTitleText(string dialogTitleText)
    {
        transform.Find("PopUps/PopUpMessage/AnimationHolder/Body/HeaderHolder/TextHeader").GetComponent<Text>().text = dialogTitleText;
    }

    public void ShowPopUpDialogCustomMessageText(string dialogMessageText)
    {
        transform.Find("PopUps/PopUpMessage/AnimationHolder/Body/ContentHolder/TextBG/TextMessage").GetComponent<Text>().text = dialogMessageText;
        ShowPopUpMenu(transform.Find("PopUps/PopUpMessage").gameObject);
    }

    /// <summary>
    /// Same as ShowPopUpDialogCustomMessageText, but it targets the message pop-up under
    /// MenuHolder.
    /// </summary>
    public void ShowPopUpDialogCustomMessageText2(string dialogMessageText)
    {
        transform.Find("MenuHolder/PopUpMessage/AnimationHolder/Body/ContentHolder/TextBG/TextMessage").GetComponent<Text>().text = dialogMessageText;
        ShowPopUpMenu(transform.Find("MenuHolder/PopUpMessage").gameObject);
    }

    public void ChangeSceneInterstitial()
    {
        // Skipped while STATUS_REMOVEADS is set.
        if (!ZenvirixAndroidInApps.STATUS_REMOVEADS)
            ZenvirixCMS.Instance.ShowInterstitial(ZenvirixCMS.CHANGE_SCENES_INTERSTITIAL);
    }

    public void GoToDressUp()
    {
        Application.LoadLevel("DressUp");
    }
}
