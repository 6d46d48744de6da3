/*
 * Downloads cross-promotion data for other apps into static lists that survive scene changes, and
 * copies it into UI on request. Awake starts a connectivity probe, and when it finishes two
 * coroutines run side by side: one reads an offer-wall XML list with an icon per app, the other
 * reads a start and an exit interstitial with their images. Every download is bounded by one
 * shared timer that Update counts down, and each SetTimer call restarts it for whichever coroutine
 * is waiting. The Initialize methods only read the static lists and flags, so callers should check
 * the initialized and hasData flags first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;

public class CrossPromotion : MonoBehaviour
{
    /// <summary>
    /// One offer-wall entry; only entries whose icon downloaded are added to ListGamesOfferWall, so
    /// appIcon is set for every listed entry.
    /// </summary>
    public struct GameOfferWall
    {
        public string appName;
        public string appLink;
        public Texture appIcon;
    }

    /// <summary>
    /// One interstitial entry; in ListGamesInterstitial the start entry is always added before the
    /// exit entry.
    /// </summary>
    public struct GameInterstitial
    {
        public string appLink;
        public Texture appInterstitial;
    }

    private static CrossPromotion instance;
    /// <summary>
    /// Set by checkInternetConnection before either data coroutine starts; both coroutines skip
    /// every request when it is false.
    /// </summary>
    public static bool internetOn = false;

    /// <summary>
    /// Each data coroutine sets its flag on every exit path, success or failure, so true means
    /// finished, not succeeded.
    /// </summary>
    public static bool offerwallInitialized = false;
    public static bool interstitialInitialized = false;

    /// <summary>
    /// hasData becomes true once the offer-wall XML is parsed, even if no icon loaded and the list
    /// is empty; hasDataInterstitial is set the same way once both interstitial images were
    /// attempted.
    /// </summary>
    public static bool hasData = false;
    public static bool hasDataInterstitial = false;

    /// <summary>
    /// Static, so the lists outlive this component and are shared with every instance; a successful
    /// download clears and refills its list.
    /// </summary>
    public static List<GameOfferWall> ListGamesOfferWall = new List<GameOfferWall>();
    public static List<GameInterstitial> ListGamesInterstitial = new List<GameInterstitial>();

    /// <summary>
    /// Scratch holder for the downloaded XML text, written by both data coroutines.
    /// </summary>
    private string workAsset;

    void Awake()
    {
        // The newest instance wins, and since it survives scene loads a second copy in a later
        // scene replaces the static reference; its downloads replace the static lists.
        instance = this;
        name = "CrossPromotion";
        DontDestroyOnLoad(gameObject);
        StartCoroutine(checkInternetConnection());
    }

    /// <summary>
    /// Seconds each timed request may wait; with the default 4 at 60 frames per second that is
    /// about 240 Update ticks.
    /// </summary>
    public float timeToWait = 4f;

    // Set true after timer expire
    private bool timerExpired = true;

    // Internal variable used to calculate time
    private float timerTime = 0f;

    /// <summary>
    /// Returns the cached instance and falls back to a scene search when it is null; it can still
    /// return null when no CrossPromotion exists.
    /// </summary>
    public static CrossPromotion Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType(typeof(CrossPromotion)) as CrossPromotion;
            return instance;
        }
    }

    /// <summary>
    /// Drives the shared timer once per frame; the coroutine wait loops time out only through this.
    /// </summary>
    void Update()
    {
        TimerTick();
    }

    //Check if there is internet connection
    public IEnumerator checkInternetConnection()
    {
        // Starting the timeout before the probe means the loop below ends after timeToWait seconds
        // even if the request never finishes.
        SetTimer();

        WWW www = new WWW("https://www.google.com");

        while (!timerExpired && !www.isDone)
        {
            yield return new WaitForEndOfFrame();
        }

        // Only whether the request finished before the timeout decides internetOn.
        if (www.isDone)
        {
            internetOn = true;
        }
        else
        {
            internetOn = false;
        }

        // Both data coroutines start in the same frame and share timerExpired, so a SetTimer call
        // in one also extends the other's current wait.
        StartCoroutine(GetDataForCrossPromotionOfferWall());
        StartCoroutine(GetDataForCrossPromotionInterstitial());
    }
    
    //Get data for offerwall
    private IEnumerator GetDataForCrossPromotionOfferWall()
    {
        if (internetOn)
        {
            WWW www = new WWW("https://www.promo-content.example/content/CrossPromotionUnity/Android/offerwall.xml");

            SetTimer();

            while (!www.isDone && !timerExpired )
            {
                yield return new WaitForEndOfFrame();
            }

            // The loop also exits when the timer expires, so the timer is checked again here; a
            // request that finishes too late counts as failed.
            if (www.isDone && www.error == null && !timerExpired)
            {
                workAsset = www.data;

                XmlDocument xml = new XmlDocument();
                // With no resolver, the parser fetches no external resources the document refers
                // to.
                xml.XmlResolver = null;
                xml.LoadXml(workAsset);

                // Expects a root element named xml holding one app element per entry, each with
                // link, name and icon children.
                XmlNodeList appNodes = xml.SelectNodes("/xml/app");

                // Clearing only after a successful download keeps the previous list when the
                // download fails.
                ListGamesOfferWall.Clear();
                foreach (XmlNode node in appNodes)
                {
                    // Entries whose link contains this app's applicationID are skipped, so the app
                    // never lists itself.
                    if (!node.SelectSingleNode("link").InnerText.Contains(ZenvirixCMS.applicationID))
                    {
                        GameOfferWall AppForPromotion = new GameOfferWall();
                        AppForPromotion.appName = node.SelectSingleNode("name").InnerText;
                        AppForPromotion.appLink = node.SelectSingleNode("link").InnerText;
                        string putanja = "https://www.promo-content.example/content/CrossPromotionUnity/Android/icons/" + node.SelectSingleNode("icon").InnerText + ".png";

                        // Icons download one at a time, each with a fresh timeout; with three apps
                        // the icon pass can take up to 3 × 4 = 12 seconds on top of the XML
                        // request.
                        WWW iconTex = new WWW(Uri.EscapeUriString(putanja));

                        SetTimer();

                        while (!iconTex.isDone && !timerExpired)
                        {
                            yield return new WaitForEndOfFrame();
                        }

                        // An app whose icon fails or times out is dropped entirely, so the list
                        // keeps XML order minus the failed entries.
                        if (iconTex.error == null && iconTex.isDone && !timerExpired && iconTex.texture != null)
                        {
                            AppForPromotion.appIcon = iconTex.texture;

                            ListGamesOfferWall.Add(AppForPromotion);
                        }

                    }
                }
                // Set even when the list ended up empty.
                offerwallInitialized = true;

                Debug.Log("ListGamesOfferWall " + ListGamesOfferWall.Count);

                hasData = true;
            }
            else
            {
                Debug.Log("Lokalna podesavanja" + www.error );
                offerwallInitialized = true;
                hasData = false;
            }
        }
        else
        {
            Debug.Log("Nema net");
            offerwallInitialized = true;
            hasData = false;
        }
    }

    /// <summary>
    /// Does nothing until hasData is true; then item i of the scroll view gets
    /// ListGamesOfferWall[i]. Each item needs a RawImage on child 1, a Text on child 2 and an
    /// OfferWallLink on itself, and the view needs at least as many items as entries; extra items
    /// keep their old content.
    /// </summary>
    public void InitializeOfferWall(Transform obj)
    {
        if (hasData)
        {

            for (int i = 0; i < ListGamesOfferWall.Count; i++)
            {
                obj.Find("MenuHolder/PopUpCrossPromotionOfferWall/AnimationHolder/Body/ContentHolder/ContentBg/ScrollView").transform.GetChild(i).GetChild(1).GetComponent<RawImage>().texture = ListGamesOfferWall[i].appIcon;
                obj.Find("MenuHolder/PopUpCrossPromotionOfferWall/AnimationHolder/Body/ContentHolder/ContentBg/ScrollView").transform.GetChild(i).GetChild(2).GetComponent<Text>().text = ListGamesOfferWall[i].appName;
                obj.Find("MenuHolder/PopUpCrossPromotionOfferWall/AnimationHolder/Body/ContentHolder/ContentBg/ScrollView").transform.GetChild(i).GetComponent<OfferWallLink>().appLink = ListGamesOfferWall[i].appLink;
            }
        }
        
    }

    //Get data for interstitial
    private IEnumerator GetDataForCrossPromotionInterstitial()
    {
        if (internetOn)
        {
            WWW www = new WWW("https://www.promo-content.example/content/CrossPromotionUnity/Android/interstitial.xml");

            SetTimer();

            while (!www.isDone && !timerExpired)
            {
                yield return new WaitForEndOfFrame();
            }


            // The XML must contain xml/appStart and xml/appExit, each with link and interstitial
            // children.
            if (www.error == null && www.isDone && !timerExpired)
            {
                workAsset = www.text;

                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.LoadXml(workAsset);
                XmlNode appStartNode = xml.SelectSingleNode("xml/appStart");
                XmlNode appExitNode = xml.SelectSingleNode("xml/appExit");

                // If either the start or the exit link contains this app's applicationID, both
                // interstitials are discarded.
                if (appStartNode.SelectSingleNode("link").InnerText.Contains(ZenvirixCMS.applicationID))
                {
                    hasDataInterstitial = false;
                    interstitialInitialized = true;
                }
                else if (appExitNode.SelectSingleNode("link").InnerText.Contains(ZenvirixCMS.applicationID))
                {
                    hasDataInterstitial = false;
                    interstitialInitialized = true;
                }
                else
                {
                    // From here the list ends with 0, 1 or 2 entries, since each is added only
                    // when its image loads, yet hasDataInterstitial becomes true either way.
                    ListGamesInterstitial.Clear();
                    GameInterstitial appStartInterstitial = new GameInterstitial();
                    appStartInterstitial.appLink = appStartNode.SelectSingleNode("link").InnerText;
                    string putanjaStartInterstitial = "https://www.promo-content.example/content/CrossPromotionUnity/Android/interstitial/Portrait/" + appStartNode.SelectSingleNode("interstitial").InnerText + ".png";
                    WWW interstitialTexStart = new WWW(Uri.EscapeUriString(putanjaStartInterstitial));

                    SetTimer();

                    while (!interstitialTexStart.isDone && !timerExpired)
                    {
                        yield return new WaitForEndOfFrame();
                    }

                    if (interstitialTexStart.error == null && interstitialTexStart.isDone && !timerExpired && interstitialTexStart.texture != null)
                    {
                        appStartInterstitial.appInterstitial = interstitialTexStart.texture;

                        ListGamesInterstitial.Add(appStartInterstitial);
                    }

                    // The exit image is fetched after the start image, so the start entry, when
                    // present, is at index 0.
                    GameInterstitial appExitInterstitial = new GameInterstitial();
                    appExitInterstitial.appLink = appExitNode.SelectSingleNode("link").InnerText;
                    string putanjaExitInterstitial = "https://www.promo-content.example/content/CrossPromotionUnity/Android/interstitial/Portrait/" + appExitNode.SelectSingleNode("interstitial").InnerText + ".png";
                    WWW interstitialTexExit = new WWW(Uri.EscapeUriString(putanjaExitInterstitial));

                    SetTimer();

                    while (!interstitialTexExit.isDone && !timerExpired)
                    {
                        yield return new WaitForEndOfFrame();
                    }

                    if (interstitialTexExit.error == null && interstitialTexExit.isDone && !timerExpired && interstitialTexExit.texture != null)
                    {
                        appExitInterstitial.appInterstitial = interstitialTexExit.texture;

                        ListGamesInterstitial.Add(appExitInterstitial);
                    }

                    interstitialInitialized = true;

                    hasDataInterstitial = true;
                }
            }
            else
            {
                hasDataInterstitial = false;
                interstitialInitialized = true;
            }
        }
        else
        {
            hasDataInterstitial = false;
            interstitialInitialized = true;
        }
    }

    /// <summary>
    /// Does nothing until hasDataInterstitial is true. The downloaded start entry is used only when
    /// both entries loaded; with one or none, the picture under MenuHolder gets the
    /// startInterstitial texture and startInterstitialLink of the InterstitialLink found under
    /// Canvas/PopUps.
    /// </summary>
    public void InitializeStartInterstitial()
    {
        if (hasDataInterstitial)
        {
            if(ListGamesInterstitial.Count == 2)
            {
                GameObject.Find("Canvas").transform.Find("MenuHolder/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<RawImage>().texture = ListGamesInterstitial[0].appInterstitial;
                GameObject.Find("Canvas").transform.Find("MenuHolder/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().appLink = ListGamesInterstitial[0].appLink;
            }
            else
            {
                GameObject.Find("Canvas").transform.Find("MenuHolder/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<RawImage>().texture = GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().startInterstitial;
                GameObject.Find("Canvas").transform.Find("MenuHolder/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().appLink = GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().startInterstitialLink;
            }
        }
    }

    /// <summary>
    /// Mirrors the start version with index 1 and the exit fallbacks; with a single loaded entry
    /// the count is 1, so the fallback is used even when that entry is the exit one.
    /// </summary>
    public void InitializeExitInterstitial()
    {
        if (hasDataInterstitial)
        {
            if (ListGamesInterstitial.Count == 2)
            {
                GameObject.Find("Canvas").transform.Find("MenuHolder/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<RawImage>().texture = ListGamesInterstitial[1].appInterstitial;
                GameObject.Find("Canvas").transform.Find("MenuHolder/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().appLink = ListGamesInterstitial[1].appLink;
            }
            else
            {
                GameObject.Find("Canvas").transform.Find("MenuHolder/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<RawImage>().texture = GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().exitInterstitial;
                GameObject.Find("Canvas").transform.Find("MenuHolder/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().appLink = GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().exitInterstitialLink;
            }
        }
    }

    //Setting timer for data if there is no internet connection
    public void SetTimer()
    {
        // Restarts the shared countdown, so a wait already in progress gets the full timeToWait
        // again.
        timerExpired = false;
        timerTime = timeToWait;
    }
    /// <summary>
    /// Does nothing once expired; otherwise it subtracts frame time and expires at zero or below,
    /// e.g. 0.5 seconds left and a 0.6 second frame gives -0.1 and expires that frame.
    /// </summary>
    private void TimerTick()
    {

        if (!timerExpired)
        {
            if (timerTime > 0f)
            {
                timerTime -= Time.deltaTime;
            }

            if (timerTime <= 0f)
            {
                timerExpired = true;
            }
        }
    }
}
