/*
 * Tracks whether the player has bought remove-ads on Android and keeps that state in static fields
 * that other code reads directly. Awake restores the flag from PlayerPrefs key "ro". Three
 * handlers take '#'-separated text messages: OnInAppLoad enables buying, InAppBought records a
 * purchase result, and PriceForAllInApps syncs status and price. BuyInApp forwards a purchase
 * request to the current Android activity. Once ads are removed, the banner is hidden, the native
 * ad holders on the menu Canvas are cleared, and the remove-ads button is grayed out and disabled.
 */
using UnityEngine;
using AudienceNetwork;
public class ZenvirixAndroidInApps : MonoBehaviour {
    private static ZenvirixAndroidInApps instance;
	public static string PRICE_REMOVEADS = "$1.99";
	public static bool canBuyInApp;

	public const string ID_REMOVEADS = "remove_ads";

	public static bool  STATUS_REMOVEADS;    /// remove ads

	/// <summary>
	/// Falls back to searching the scene when Awake has not yet set the instance.
	/// </summary>
	public static ZenvirixAndroidInApps Instance {
		get {
			if (instance == null) {
				instance =  FindObjectOfType(typeof(ZenvirixAndroidInApps)) as ZenvirixAndroidInApps;		
			}
			return instance;	
		}
	}
	
	// Use this for initialization
	void Awake () {
		instance = this;
		// Gives the object a fixed name, which any lookup by name depends on.
		transform.name = "ZenvirixAndroidInApps";
		DontDestroyOnLoad(gameObject);	


		// When the key is absent the static flag keeps its current value, which is false by
		// default; only the stored value 351 counts as removed.
		if (PlayerPrefs.HasKey ("ro")) {
			if (PlayerPrefs.GetInt ("ro") == 351) {
					STATUS_REMOVEADS = true;
			} else {
				STATUS_REMOVEADS = false;		
			}	
		}
	}

	/// <summary>
	/// Expects "flag#..."; for example "1#0" sets canBuyInApp to true. Any other flag leaves the
	/// field unchanged rather than clearing it.
	/// </summary>
	private void OnInAppLoad( string fullsg )
	{
		string[] data = fullsg.Split ( new string[] {"#"},System.StringSplitOptions.None);
		string canbuyinapps = data [0];
		string ergot = data [1];	

		if (canbuyinapps.Equals ("1")) {
			canBuyInApp    = true;
		}
	}

	/// <summary>
	/// Expects "id#code"; for example "remove_ads#0" is a success. Any code other than "0" shows
	/// the can't-buy popup, and an unknown id with code "0" does nothing.
	/// </summary>
	void InAppBought( string message )
	{
		string[] data = message.Split ( new string[] {"#"},System.StringSplitOptions.None);
		string inapp  = data [0];
		string ergot  = data [1];

		if (ergot == "0") {
		
			switch (inapp) {    
			case ID_REMOVEADS:	
				STATUS_REMOVEADS = true;				
				ZenvirixCMS.Instance.RemoveAds();
				// The purchase is persisted with the same marker value that Awake checks.
				PlayerPrefs.SetInt ("ro", 351);
				PlayerPrefs.Save ();
				if(Application.loadedLevelName=="MainMenu")
				{
				 // In MainMenu the chapter list is reloaded after the status becomes true.
				 GameObject.Find("Canvas/MenuHolder/MainMenu/ChapterSelection").GetComponent<ChapterSelectionController>().LoadChapters();
				}
				ZenvirixCMS.Instance.HideBanner();             /// hide banner
				MenuManager menu12 =  GameObject.Find ("Canvas").GetComponent<MenuManager> ();
				if(menu12!=null)        
				{
					if(menu12.nativeAdHolders.Length>0)
					{
						for(int i=0;i<menu12.nativeAdHolders.Length;i++)
						{
							   // Each holder is checked for the plain native ad first and then the
							   // scroll variant; a holder with neither is skipped.
							   if(menu12.nativeAdHolders[i].GetComponent<FacebookNativeAd>()!=null)
							   {
									menu12.nativeAdHolders[i].GetComponent<FacebookNativeAd>().RemoveAdCompletly();
							   }
							   else if(menu12.nativeAdHolders[i].GetComponent<FacebookNativeAdScroll>()!=null)
							   {
									menu12.nativeAdHolders[i].GetComponent<FacebookNativeAdScroll>().RemoveAdCompletly();
							   
					         }
						}
					}
					menu12.gameObject.GetComponent<ScenaControler>().btnRemoveAds.gameObject.GetComponent<UnityEngine.UI.Image>().color = Color.gray;
					menu12.gameObject.GetComponent<ScenaControler>().btnRemoveAds.interactable =false;
					menu12.gameObject.GetComponent<ScenaControler>().btnRemoveAds.gameObject.transform.FindChild("Text").gameObject.GetComponent<UnityEngine.UI.Text>().color = Color.gray;
				}
				break;	
			}
		} else {

			CantBuyPopUp();
		}
	}

	/// <summary>
	/// Expects entries separated by '!', each "id#price#status"; for example
	/// "remove_ads#$0.99#true" marks ads removed and stores "$0.99" as the price.
	/// </summary>
	void PriceForAllInApps( string fullmsg )
	{
		string [] alldata = fullmsg.Split(new string[] {"!"},System.StringSplitOptions.None);

		for (int i=0;i<alldata.Length;i++) {
			string[] p1     = alldata[i].Split (new string[] { "#" }, System.StringSplitOptions.None);    
			string ID 		= p1 [0];    
			string Price    = p1 [1];     
			string ostatus   = p1 [2];   
			switch (ID) {		
			case ID_REMOVEADS:	
				if (ostatus=="true") {
					// Keeps the earlier status so the UI is updated only when it changes from
					// false to true; a repeated "true" only re-saves the flag.
					bool newpurchase = STATUS_REMOVEADS;
					STATUS_REMOVEADS = true;	
					ZenvirixCMS.Instance.RemoveAds();
					PlayerPrefs.SetInt ("ro", 351);
					PlayerPrefs.Save ();					
					if(newpurchase==false)
                      {
						if (Application.loadedLevelName == "MainMenu") {						
              	            SetRemoveAds ();
						} else {
							ZenvirixCMS.Instance.HideBanner();             /// hide banner
						}
					   }				
				} else {
					STATUS_REMOVEADS = false;		
				}

				// The price is stored whether the status is true or false.
				PRICE_REMOVEADS = Price;
				break;			
					
			}		
		}
	}

	void CantBuyPopUp()
	{
		GameObject.Find ("Canvas").GetComponent<MenuManager> ().ShowPopUpDialogCustomMessageText2 (LanguageManager.messageNoInApp);	
	}


	/// <summary>
	/// Calls BuyInApp on the current Android activity, passing the ID as the single argument. Any
	/// exception from the Java call is caught and only logged.
	/// </summary>
	public void BuyInApp( string ID )
	{   
		if (canBuyInApp) {		
			try
			{  	
				string[] value = new string[1];
				value[0] = ((object)ID).ToString();
				
				using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject data = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						data.Call ("BuyInApp",value);				
					}
				}
			}
			catch {
				Debug.Log( "Error Contacting Android - BuyInApp! "+ID );	
			}	
		} else {		
			// Until OnInAppLoad has enabled buying, every request shows the popup instead.
			CantBuyPopUp();		
			Debug.Log( "Can't buy in-app! "+ID );	

		}
	}

	
	public void Restore()
	{}

	public void FakeBuy( string ID )
	{
	}

	/// <summary>
	/// Hides the banner and applies the same holder clearing and button graying as a successful
	/// purchase, but does not write PlayerPrefs.
	/// </summary>
	public void SetRemoveAds() 
	{
		ZenvirixCMS.Instance.HideBanner();             /// hide banner
		MenuManager menu13 =  GameObject.Find ("Canvas").GetComponent<MenuManager> ();	
		if(menu13!=null)
		{
			if(menu13.nativeAdHolders.Length>0)
			{			
				for(int i=0;i<menu13.nativeAdHolders.Length;i++)
				{
					if(menu13.nativeAdHolders[i].GetComponent<FacebookNativeAd>()!=null)
						menu13.nativeAdHolders[i].GetComponent<FacebookNativeAd>().RemoveAdCompletly();      
					else if(menu13.nativeAdHolders[i].GetComponent<FacebookNativeAdScroll>()!=null)
						menu13.nativeAdHolders[i].GetComponent<FacebookNativeAdScroll>().RemoveAdCompletly();
				}			
			}
			menu13.gameObject.GetComponent<ScenaControler>().btnRemoveAds.gameObject.GetComponent<UnityEngine.UI.Image>().color=Color.gray;
			menu13.gameObject.GetComponent<ScenaControler>().btnRemoveAds.interactable =false;
			menu13.gameObject.GetComponent<ScenaControler>().btnRemoveAds.gameObject.transform.FindChild("Text").gameObject.GetComponent<UnityEngine.UI.Text>().color = Color.gray;
		}		
	}	
}
