using UnityEngine;

/// <summary>
/// Bridge between Unity and the native Android activity: outgoing calls go through
/// UnityPlayer.currentActivity, and the native side calls the string-argument methods back by name
/// on the object named "ZenvirixCMS".
/// </summary>
public class ZenvirixCMS : MonoBehaviour
{

	private string optionID;
	private string fieldID;
	public static bool CMSinitialized = false;

	public static int START_INTERSTITIAL = 4;
	public static string applicationID = "com.Teen.Love.Choices.Story.College.Episode";

	public static int START_INTERSTITIAL_ID = 4;

	//----------------------------------
	private static ZenvirixCMS instance;
	/// <summary>
	/// Lazily looks up the scene object; returns null if no ZenvirixCMS exists yet.
	/// </summary>
	public static ZenvirixCMS Instance
	{
		get {
			// If there is no instance, try to find it
			if (instance == null) {
				instance = FindObjectOfType(typeof(ZenvirixCMS)) as ZenvirixCMS;
			}
			// Return instance
			return instance;
		}
	}
	//-----------------------------------

	public static bool bannerReady = false;
	public static bool bannerVisible = false;

	public const int BANNER = 1;
	public const int CHANGE_SCENES_INTERSTITIAL = 2;
	public const int EXIT_INTERSTITIAL = 3;

	public const string REWARD_VIDEO = "5";

	public static bool startInterstitialReady = false;
	public static bool canShowInterstitial = false;
	public static bool startInterstitialVisible = false;

	public bool exitIntertitialShown = false;

	public bool muted;

	public bool adLoaded = false;

	/// <summary>
	/// The fixed name lets native UnitySendMessage calls find this object, and DontDestroyOnLoad
	/// keeps those callbacks working across scene loads.
	/// </summary>
	void Awake ()
	{
		// Give this object the same name as its class
		gameObject.name = GetType ().Name;

		// Carry this object between levels
		DontDestroyOnLoad (gameObject);

		// Disable multi-touch
		Input.multiTouchEnabled = false;
	}

	void Start ()
	{

	}

	void Update ()
	{

	}

	public void OnStartInterstitialShown ()
	{
		startInterstitialVisible = true;
	}

	public void OnStartInterstitialClosed ()
	{
		startInterstitialVisible = false;
	}

	/// <summary>
	/// The exit ad ends the session, so prefs are flushed before quitting to keep progress.
	/// </summary>
	public void OnExitInterstitialShown ()
	{
		exitIntertitialShown = true;
		
		PlayerPrefs.Save();
		Application.Quit();
	}

	public void OnBannerShown (string s)
	{
		bannerVisible = true;
	}

	/*
     * Ukoliko se pozove sa jednom vrednoscu, samo banner dobijene ID-jem ukazuje
     * ako se pozove sa vrednsocu unavailable skriva se bilo koji izloen banner
     */

	public void OnBannerAvailability (string message)
	{
		// Messages arrive as "status#id"; a message with no '#' throws IndexOutOfRangeException
		// here, and a non-numeric id throws in int.Parse below.
		string[] info = message.Split ('#');
		string msg = info [0];
		string id = info [1];

		if (msg == "Available") {
			ShowBanner (int.Parse (id));
		} else if (msg == "Unavailable") {
			// Hide only when this side believes a banner is up, but clear the flag either way so a
			// later "Available" starts from a known state.
			if (bannerVisible) {
				HideBanner ();
			}
			bannerVisible = false;

		} else {
			Debug.Log ("UNITY : UNKNOWN BANNER SWITCH MESSAGE");
		}
	}

	private void OnCMSReady (string msg)
	{
		switch (msg) {
		case "true":
			Debug.Log ("CMS je inicijalizovan :)");
			break;
	
		case "false":
			Debug.Log ("Doslo je do greske, CMS jos uvek nije inicijalizovan!");
			break;

		default:
			Debug.Log ("GRESKA. Lose prosledjena poruka f-ji OnCMSReady");
			break;
		}
	}
	
	/*
	 * Ova metoda se koristi za debag u aplikaciji
	 */
	private void ShowMessage (string msg)
	{
		Debug.Log ("showMessage " + msg);
	}
	
	/*
	 * Ova f-ja obradjuje informacije nakon sto pozovemo server za odredjenu vrednost
	 */
	private void ReturnedValueFromServer (string msg)
	{
		// Expects "value#optionID#fieldID"; fewer than three parts throws here. Only option "10"
		// with field "83" is handled; anything else is only logged.
		string[] inf = msg.Split ('#');
		string message = inf [0];
		string op_ID = inf [1];
		string fi_ID = inf [2];
	
		switch (op_ID) {
		case "10":
			switch (fi_ID) {
			case "83":
				Debug.Log ("Procitana vrednost sa servera je: " + message + " , za optionID: " + op_ID + " , za fieldID: " + fi_ID);
				break;
			
			default:
				Debug.Log ("GRESKA. Lose prosledjena field_ID f-ji ReturnedValueFromServer iz Native dela");
				break;
			}
			break;

		default:
			Debug.Log ("GRESKA. Lose prosledjena option_ID f-ji ReturnedValueFromServer iz Native dela");
			break;
		}
	}

	private void BannerStatus (string message)
	{
		switch (message) {
		case "Ready":
			Debug.Log ("BANNER READY");
			bannerReady = true;
			break;

		case "NotReady":
			Debug.Log ("BANNER UNAVAILABLE");
			break;

		default:
			Debug.Log ("GRESKA. Lose prosledjena poruka f-ji BannerStatus");
			break;
		}
	}

	private void VideoRewardStatus (string fullMessage)
	{
		// Expects "status#id"; messages for any id other than REWARD_VIDEO ("5") are silently
		// ignored by the outer default.
		string[] fullMsg = fullMessage.Split ('#');
		string message = fullMsg [0];
		string id = fullMsg [1];
		ChapterSelectionController chapterSelection = null;
		switch (id) {
		case REWARD_VIDEO:
			switch (message) {
			case "Ready":
				Debug.Log ("VIDEO IS READY ID " + id);
				break;

			case "NotReady":
				
				Debug.Log ("VIDEO IS NOT READY ID " + id);
				// Each scene has its own controller to tell about the failure. In DressUp a
				// missing "Canvas" or DressUpController throws, while the menu scenes check for
				// null and do nothing.
				if (Application.loadedLevelName == "DressUp") {
					GameObject.Find ("Canvas").GetComponent<DressUpController> ().OnVideoRewardFailed ();
				}
				if (Application.loadedLevelName == "MainMenu") {
					// MainMenu nests ChapterSelection under MenuHolder; EndMenu_1 does not, so the
					// two Find paths differ and must match each scene's hierarchy.
					GameObject go = GameObject.Find ("Canvas/MenuHolder/MainMenu/ChapterSelection");
					if (go != null) {
						chapterSelection = GameObject.Find ("Canvas/MenuHolder/MainMenu/ChapterSelection").GetComponent<ChapterSelectionController> ();
					}

					if (chapterSelection != null) {
						chapterSelection.OnRewardAfterVideoFail ();
					}
				}
				if (Application.loadedLevelName == "EndMenu_1") {
					GameObject go = GameObject.Find ("Canvas/MainMenu/ChapterSelection");
					if (go != null) {
						chapterSelection = GameObject.Find ("Canvas/MainMenu/ChapterSelection").GetComponent<ChapterSelectionController> ();
					}

					if (chapterSelection != null) {
						chapterSelection.OnRewardAfterVideoFail ();
					}
				}
				break;
				
			case "Started":
				Debug.Log ("VIDEO AD STARTED");
				break;
				
			case "Ended":
				Debug.Log ("VIDEO AD ENDED");
				break;

			case "Reward":
				Debug.Log ("CE DOBIJES REWARD");

				// The reward is granted only in the scene that is loaded when the "Reward" message
				// arrives; in any other scene it is dropped.
				if (Application.loadedLevelName == "MainMenu") {
					GameObject go = GameObject.Find ("Canvas/MenuHolder/MainMenu/ChapterSelection");
					if (go != null) {
						chapterSelection = GameObject.Find ("Canvas/MenuHolder/MainMenu/ChapterSelection").GetComponent<ChapterSelectionController> ();
					}

					if (chapterSelection != null) {
						chapterSelection.OnRewardAfterVideoSuccess ();
					}
				}
				if (Application.loadedLevelName == "EndMenu_1") {
					GameObject go = GameObject.Find ("Canvas/MainMenu/ChapterSelection");
					if (go != null) {
						chapterSelection = GameObject.Find ("Canvas/MainMenu/ChapterSelection").GetComponent<ChapterSelectionController> ();
					}

					if (chapterSelection != null) {
						chapterSelection.OnRewardAfterVideoSuccess ();
					}
				}
				if (Application.loadedLevelName == "DressUp") {
					GameObject.Find ("Canvas").GetComponent<DressUpController> ().OnVideoRewardSuccess ();
				}
				break;

			default:
				Debug.Log ("Losa poruka prosledjena VideoADAlert-u za ID: " + id);
				break;
			}
			break;

		default:
			break;
		}
	}

	/*
	 * Status za obican tip reklame
	 */
	private void ADstatus (string fullMessage)
	{
		string[] fullMsg = fullMessage.Split ('#');
		string message = fullMsg [0];
		string id = fullMsg [1];

		switch (message) {
		case "Ready":
			
			Debug.Log ("Reklama sa ID: " + id + " je spremna");
			break;
			
		case "NotReady":
			
			Debug.Log ("Reklama sa ID: " + id + " nije spremna");
			break;
			
		default:
			Debug.Log ("GRESKA. Lose prosledjena poruka f-ji ADstatus");
			break;
		}
	}

	/* 
	 * Ova f-ja obradjuje informacije u vezi sa dostupnoscu interstitial ad-a
	 */
	private void InterstitialStatus (string fullMessage)
	{
		string[] fullMsg = fullMessage.Split ('#');
		string message = fullMsg [0];
		string id = fullMsg [1];

		switch (message) {
		case "Ready": 
			Debug.Log ("Interstitial sa ID-jem: " + id + " je dostupan");
			break;
			
		case "NotReady":
			// When no exit interstitial is available, the in-game exit popup is shown instead,
			// unless ads are removed, in which case prefs are saved and the app quits at once.
			if (int.Parse (id) == EXIT_INTERSTITIAL) {
				if (!ZenvirixAndroidInApps.STATUS_REMOVEADS) {
					GameObject.Find ("Canvas").GetComponent<MenuManager> ().ShowExitInterstitial ();
					// Setting this makes the next Escape press in MainMenu quit directly instead
					// of asking for the exit ad again.
					exitIntertitialShown = true;
				} else
				{
					PlayerPrefs.Save();
					Application.Quit();
				}
				
			}
			
			Debug.Log ("Interstitial sa ID-jem: " + id + " nije dostupan");
			break;
			
		default:
			Debug.Log ("GRESKA. Lose prosledjena poruka f-ji InterstitialStatus");
			break;
		}
	}

	/*
	 * Ova f-ja obradjuje informacije u vezi sa dostupnoscu StickeeAds-a
	 */
	private void StickeeStatus (string fullMessage)
	{
		string[] fullMsg = fullMessage.Split ('#');
		string message = fullMsg [0];
		string id = fullMsg [1];
	
		switch (message) {
		case "Ready": 
			Debug.Log ("StickeeAd sa ID-jem: " + id + " je dostupan");
			// A ready StickeeAd is shown as soon as its status arrives; there is no separate show
			// request.
			ShowStickeeAds (int.Parse (id));
		
			break;
		
		case "NotReady":
			Debug.Log ("StickeeAd sa ID-jem: " + id + " nije dostupan");
			break;
		
		default:
			Debug.Log ("GRESKA. Lose prosledjena poruka f-ji InterstitialStatus");
			break;
		}
	}

	/*
	 * Ova f-ja ispisuje trenutno vreme sa servera u poruci
	 */
	private void CurrentTime (string date)
	{
		Debug.Log ("Trenutno vreme na serveru je: " + date);
	}

	public void RemoveAds ()
	{
		try {
			// Every native call uses this same pattern. AndroidJavaClass and AndroidJavaObject
			// wrap JNI references, so the using blocks free them. Any failure, including running
			// outside Android, is only logged and the call becomes a no-op.
			using (var pluginClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (var jo = pluginClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("RemoveAds");
				}
			}
		} catch {
			Debug.Log ("Error Contacting Android!");
		}
	}

	/*
	 *	Nativna metoda koja se poziva da bi se proverila dostupnost Banner-a
	 */
	public void IsBannerAvailable (int ID)
	{
		try {
			using (var pluginClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (var jo = pluginClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("IsBannerAvailable", ID.ToString ());
				}
			}
		} catch {
			Debug.Log ("Error Contacting Android!");
		}
	}

	/*
	 * Nativna metoda koja se poziva da bi se prikazao banner
	 */
	public void ShowBanner (int ID)
	{
		try {
			using (var pluginClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (var jo = pluginClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("ShowBanner", ID.ToString ());
				}
			}
		} catch {
			Debug.Log ("Error Contacting Android!");
		}
	}

	/*
	 * Nativna metoda koja se poziva da bi se sakrio Banner
	 */
	public void HideBanner ()
	{
		try {
			using (var pluginClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (var jo = pluginClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("HideBanner");
				}
			}
		} catch {
			Debug.Log ("Error Contacting Android!");
		}
	}

	/*
	 * Nativna metoda koja se poziva da bi se proverila dostupnost Interstitial-a
	 */
	public void IsInterstitialAvailable (int ID)
	{
		try {
			using (var pluginClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (var jo = pluginClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("IsInterstitialAvailable", ID.ToString ());
				}
			}
		} catch {
			Debug.Log ("Error Contacting Android!");
		}
	}

	/*
	 * Nativna metoda koja se poziva da bi se prikazao interstitial
	 */
	public void ShowInterstitial (int ID)
	{
		try {
			using (var pluginClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (var jo = pluginClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("ShowInterstitial", ID.ToString ());
				}
			}
		} catch {
			Debug.Log ("Error Contacting Android!");
		}
	}

	/*
	 * Nativna metoda koja se poziva da bi se prikazao interstitial pre pokretanja aplikacije
	 */
	public void ShowStartInterstitial (int ID)
	{
		try {
			using (var pluginClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (var jo = pluginClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("ShowStartInterstitial", ID.ToString ());
				}
			}
		} catch {
			Debug.Log ("Error Contacting Android!");
		}
	}

	/*
	 * Nativna metoda koja se poziva da bi se prikazao interstitial pre gasenja aplikacije
	 */
	public void ShowExitInterstitial (int ID)
	{
		try {
			using (var pluginClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (var jo = pluginClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("ShowExitInterstitial", ID.ToString ());
				}
			}
		} catch {
			Debug.Log ("Error Contacting Android!");
		}
	}

	/*
	 * Nativna metoda koja se poziva da bi se proverila dostupnost video reklame za dati ID
	 */
	public void IsVideoRewardAvailable (int ID)
	{
		try {
			using (var pluginClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (var jo = pluginClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("IsVideoRewardAvailable", ID.ToString ());
				}
			}
		} catch {
			Debug.Log ("Error Contacting Android!");
		}
	}

	/*
	 * Nativna metoda koja se poziva da bi se prikazao video reklama za dati ID
	 */
	public void ShowVideoReward (int ID)
	{
		try {
			using (var pluginClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (var jo = pluginClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("ShowVideoReward", ID.ToString ());
				}
			}
		} catch {
			Debug.Log ("Error Contacting Android!");
		}
	}

	/*
	 * Nativna metoda koja se poziva da bi se prikazao StickeeAd.
	 */
	public void ShowStickeeAds (int ID)
	{
		try {
			using (var pluginClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (var jo = pluginClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("ShowStickeeAds", ID.ToString ());
				}
			}
		} catch {
			Debug.Log ("Error Contacting Android!");
		}
	}

	/*
	 * Nativna metoda koja se poziva da bi se sakriva StickeeAd.
	 */
	public void HideStickeeAds (int ID)
	{
		try {
			using (var pluginClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (var jo = pluginClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("HideStickeeAds", ID.ToString ());
				}
			}
		} catch {
			Debug.Log ("Error Contacting Android!");
		}
	}

	/*
	 * Nativna metoda koja se poziva da bi se proverila dostupnost StickeeAds.
	 */
	public void IsStickeeAdsAvailable (int ID)
	{
		try {
			using (var pluginClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (var jo = pluginClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("IsStickeeAdsAvailable", ID.ToString ());
				}
			}
		} catch {
			Debug.Log ("Error Contacting Android!");
		}
	}

	/*
	 * Nativna metoda koja se poziva da bi dobijali trenutno vreme sa servera.
	 */
	public void GetCurrentTimeFromServer ()
	{
		try {
			using (var pluginClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (var jo = pluginClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("GetCurrentTimeFromServer");
				}
			}
		} catch {
			Debug.Log ("Error Contacting Android!");
		}
	}

	/*
	 * Nativna metoda koja se poziva da bi dobijali vrednost sa servera.
	 */
	public void GetValueFromServer (int serverOptionID, int serverFieldID)
	{
		try {
			using (var pluginClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (var jo = pluginClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("getValueFromServer", serverOptionID.ToString (), serverFieldID.ToString ());
				}
			}
		} catch {
			Debug.Log ("Error Contacting Android!");
		}

	}
	
	/* 
	 * Nativna metoda koja se poziva da bi dobijali vrednost sa sevrera.
	 * Ovde se unose vrednosti pomocu f-ji iz Unity-a.
	 */
	public void GetValueFromServerByButton ()
	{
		try {
			using (var pluginClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (var jo = pluginClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					// Throws NullReferenceException if SetOptionIDByButton or SetFieldIDByButton
					// has not been called first, since both fields start null; the exception is
					// caught and logged as a contact error.
					jo.Call ("getValueFromServer", optionID.ToString (), fieldID.ToString ());
				}
			}
		} catch {
			Debug.Log ("Error Contacting Android!");
		}

	}

	public void SetOptionIDByButton (int option_ID)
	{
		this.optionID = option_ID.ToString ();
	}

	public void SetFieldIDByButton (int field_ID)
	{
		this.fieldID = field_ID.ToString ();
	}

	public void IsADreadyForActionForID (int ID)
	{
		try {
			using (var pluginClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (var jo = pluginClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("IsADreadyForActionForID", ID.ToString ());
				}
			}
		} catch {
			Debug.Log ("Error Contacting Android!");
		}
	}
	
	/*
	 * Native metoda kojom se salje signal da se startuje FakeLoading ekran u NATIVE delu
	 */
	public void CMSLoadingStarted ()
	{
		try {
			using (var pluginClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (var jo = pluginClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("CMSLoadingStarted");
				}
			}
		} catch {
			Debug.Log ("Error Contacting Android!");
		}
	}
	
	/*
	 * Native metoda kojom se salje signal da se startuje HideFakeLoading ekran u NATIVE delu
	 */
	public void CMSLoadingHidden ()
	{
		try {
			using (var pluginClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (var jo = pluginClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("CMSLoadingHidden");
				}
			}
		} catch {
			Debug.Log ("Error Contacting Android!");
		}
	}
	
	/*
	 * Callback f-ja kojom se zavrsava fejk loading ekran
	 */
	public void HideFakeLoadingCallback (string message)
	{
		FakeLoading.Instance.SetShowFakeLoading ();
	}

	/*
	 * Callback f-ja koja se poziva nakon sto je ucitana INTERSTITIAL_AD_BEFORE_START reklama
	 * Vraca ID te reklame
	 */
	public void SetStartInterstitialAvailability (string message)
	{
		// The message is the loaded ad's ID; zero or a negative value means no start ad. For
		// example "7" sets START_INTERSTITIAL to 7 and marks it ready, while "0" leaves the
		// previous ID and clears the ready flag.
		if (int.Parse (message) > 0) {
			START_INTERSTITIAL = int.Parse (message);
			startInterstitialReady = true;
		} else {
			startInterstitialReady = false;
		}
	}

	/*
	 * Native metoda kojom se poziva prikazivanje INTERSTITIAL_AD_BEFORE_START reklame pre skripte 
	 * InitialScenePlan, u NATIVE delu
	 */
	public void StartInterstitialBeforeSplashFinished ()
	{
		try {
			using (var pluginClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (var jo = pluginClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("StartInterstitialBeforeSplashFinished");
				}
			}
		} catch {
			Debug.Log ("Error Contacting Android!");
		}
	}
	
	/*
	 * Callback f-ja koja se javlja kad je reklama ucitana.
	 * Ugovoreno da to poziva pre nego sto bude ucitan fejk loading ekran,
	 * zbog OnApplicationFocus callback f-je
	 */
	public void HandleOnAdLoaded (string message)
	{
		// Stores the ID for the start interstitial, separately from START_INTERSTITIAL, which
		// SetStartInterstitialAvailability sets.
		START_INTERSTITIAL_ID = int.Parse (message);
		adLoaded = true;
		
		// The native side must call this and HandleOnAdFailedToLoad before the fake loading screen
		// appears, because of OnApplicationFocus; both paths speed up the intro so startup never
		// waits on the ad.
		StartInterstitialIntro.Instance.SpeedUp ();
	}

	/*
	 * Callback f-ja koja se javlja kad reklama nije ucitana.
	 * Ugovoreno da to pozive pre nego sto bude ucitan fejk loading ekran,
	 * zbog OnApplicationFocus callback f-je
	 */
	public void HandleOnAdFailedToLoad (string message)
	{
		StartInterstitialIntro.Instance.SpeedUp ();
	}

	/*
	 * Callback f-ja koja se javlja kad korisnik zatvori reklamu.
	 * Nakon ove f-je, treba omoguciti fejk loading ekran i aktivirati splash skriptu
	 */
	public void HandleOnAdClosed (string message)
	{
		StartInterstitialIntro.Instance.EnableFakeLoadingAndLoadSplash ();
	}
	
	/*
	 * Native metoda kojom se signalizira Native delu zavrsetak startovanja aplikacije
	 */
	public void AppStartFinished ()
	{
		try {
			using (var pluginClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (var jo = pluginClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("AppStartFinished");
				}
			}
		} catch {
			Debug.Log ("Error Contacting Android!");
		}
	}
}
