using UnityEngine;
using System.Collections;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Upravlja promenom teksta i fonta u igrici
/// </summary>
public class LanguageManager : MonoBehaviour
{
    /// <summary>
    /// Trenutni jezik u igrici
    /// </summary>
    public static string chosenLanguage = "_eng";

    /// <summary>
    /// Jezici koji imaju neke druge znakove. Ne mogu se napisati UNITY fontom, pa se koristi fallback font.
    /// </summary>
    public static string badLanguages = "_srb_ru_zh_jp_el_ar_pl_tr_ir";

    /// <summary>
    /// Korejski font, koji se nalazi u Standard_Asets/Language/Korean pa je moguce i koristiti ga...
    /// </summary>
    public static string koreanLanguages = "_ko";

    //JEZIKA PROMENJIVE IZVLACE

    public static string soundOn = "Sound ON";           //Zvuk je ukljucen - ne radi se o Uncity zvuku nego mutovanju...
    public static string soundOff = "Sound OFF";          //Zvuk je iskljucen - ne radi se o Uncity zvuku nego mutovanju...
    public static string languages = "Languages";         //Opcije jezika
    public static string rate = "Rate App";              //Ocenjivanje igre
    public static string setName = "Set name";           //Postavljanje imena
    public static string removeAds = "Remove Ads";         //Uklanjanje reklama
    public static string restore = "Restore";           //Restore in-app-a
    public static string chooseLanguage = "Choose story language:";    //Izaberi jezik pri ulasku u igru
    public static string insertName = "Insert name:";        //Uneti Vase ime
    public static string end = "THE END";               //Kada se zavrsi priča.
    public static string moreGames = "MORE GAMES";         //Druge nase igrice...
    public static string watchVideo = "WATCH VIDEO";        //Gledajte videjce
    public static string chapter = "Chapter";           //Chapter na home meniu...
    public static string toBeContinue = "To be continue...";      //To be continued...
    public static string dialogDressUpTittle = "Continue?";   // Continue?
    public static string dialogDressUpText = "Do you wish to continue with these changes?";     // Do you wish to continue with these changes?
    public static string dialogDressUpButtonYes = "Yes";    // YES
    public static string dialogDressUpButtonNo = "No";     // NO
    public static string messageNoVideo = "No Video Available!";    // No Video Available!
    public static string messageNoInApp = "Can't buy at this moment!";    // Can't buy at this moment!
    public static string notificationTemplate = "Chapter **** has been unlocked! Come back and continue story.";

    //POP UP TEKSTOVI I TEKST SA SRUKTURE PRICE
    public static string noteText = "Wanna c u 2nite. Come downstairs @8. And always lock the door! - default";
    public static string testQuestionText = "The French Revolution started with the Storming of the Bastille in: - default";
    public static string noVideoAvailable = "No Video Available!";
    public static string continueButtonText = "Continue";

    public static bool hasWhiteSpaces = true;

    /// <summary>
    /// Neither dictionary is filled anywhere in this class.
    /// </summary>
    public static Dictionary<string, string> dicDugmeJezik;
    public static Dictionary<string, string> dicJezikDugme;
    public Font regularFont;
    public Font fallBackFont;
    public Font koreanFont;
    public GameObject[] arrAllMeniWithLanguage;
    /// <summary>
    /// Built in Awake, so this is null until a LanguageManager has woken up.
    /// </summary>
    public static DataPopUpText[] listPopUpText;    // posebna klasa koja sadrzi tekst za naslove popapa...
    public static bool languageActive;
    private Vector3 scaleSave;

    /// <summary>
    /// Instanca LanguageManagera. Da bi moglo da se pozove iz bilo kog mesta u aplikaciji.
    /// </summary>
    private static LanguageManager instance;
    public static LanguageManager Instance
    {
        get
        {
            // FindObjectOfType returns null when no LanguageManager is in the scene, so callers
            // such as TextStructure.SetFont then throw.
            if(instance == null)
            {
                instance = FindObjectOfType(typeof(LanguageManager)) as LanguageManager;
            }
            return instance;
        }
    }
	
	// Use this for initialization
	void Awake () 
	{
		// Kao neki info nesto o svakoj poruci sta je i da li treba btn pokazati onda: DataPopUpText(naslov, pitanje, btnPotvrdi, btnOdustani)
		listPopUpText = new DataPopUpText[]
								{		new DataPopUpText("Reset design"  , "Da li zelite da uklonite dizajn sa nokta?"  , "Yes" , "No")    ,
										new DataPopUpText("ResetAll design"  , "Da li zelite da uklonite dizajn sa cele sake?"  , "Yes" , "No") , 
										new DataPopUpText("Delete save" ,  "Da li zelite da obrisete save?" , "Yes" , "No")	};
	}
	
	void Start () 
	{
		// Uses the language stored in GlobalVariables, so the saved choice is put back on every
		// start.
		SetChangeLanguageSceneMenu(GlobalVariables.strMyLanguage);
	}
	
	void OnLevelWasLoaded(int level)
	{
        // Only scene 1 runs Start again; other scenes do not refresh texts or fonts.
        if (level == 1) // ovo je za ucitavanje sa MainMeni-a, da bi se izbegao startMenu
        {
            Start();
        }
	}
	
	public void SetChangeLanguageSceneMenu(string name)
	{
		// The choice is stored first, then texts are reloaded before the menus redraw, because the
		// menus read the static strings.
		GlobalVariables.SetMyLanguage(name);
		chosenLanguage = name;				
		RefreshTexts();

        // Vrsi se promena fonta na ceo meni... svim dugmicima...
		foreach(GameObject item in arrAllMeniWithLanguage)
		{
			// Every object in arrAllMeniWithLanguage must have a LanguageBase component, or
			// GetComponent returns null and this call throws.
			item.GetComponent<LanguageBase>().OnLanguageChange();
		}
	}
	
	/// <summary>
	/// To get the correct font you should pass in your UI regular text font (i.e. not bold italic or other variants).
	/// </summary>
	public Font GetFont(Font myFont)
	{
		Font ret = myFont;
		// The fallback list is checked before the Korean one, so a code found in both lists gets
		// the fallback font.
		if(badLanguages.Contains(chosenLanguage))
		{
			ret = fallBackFont;
		}
		else if(koreanLanguages.Contains(chosenLanguage))
		{
			ret = koreanFont;
		}
		return ret;
	}

    /// <summary>
    /// Punjenje svih promenjivih sa odgovarajucim vrednostima. Pokrece se pri svakom pokretanju igrice...
    /// </summary>
	public static void RefreshTexts()
	{
		// The file name is the language code added to "Language", for example
		// Resources/XML/Language/Language_eng for "_eng".
		TextAsset localizedAsset = Resources.Load("XML/Language/Language" + chosenLanguage) as TextAsset;

        // With no file for the language, every text keeps whatever value it had before, not the
        // English default.
        if (localizedAsset == null)
            return;

		XElement doc = XElement.Parse(localizedAsset.ToString());
		IEnumerable<XElement> elements = doc.Elements();
		
		// Fields are read by position, so the XML children must stay in exactly this order. A file
		// with fewer than 24 children throws partway through and keeps the values already
		// assigned.
		try
		{
			soundOn			        = elements.ElementAt(0).Value;
			soundOff		        = elements.ElementAt(1).Value;
			languages		        = elements.ElementAt(2).Value;
			rate			        = elements.ElementAt(3).Value;
			setName			        = elements.ElementAt(4).Value;
			removeAds		        = elements.ElementAt(5).Value;
			restore			        = elements.ElementAt(6).Value;	
			chooseLanguage	        = elements.ElementAt(7).Value;
			insertName		        = elements.ElementAt(8).Value;
			end				        = elements.ElementAt(9).Value;
			moreGames		        = elements.ElementAt(10).Value;
			watchVideo		        = elements.ElementAt(11).Value;
			chapter			        = elements.ElementAt(12).Value;
			toBeContinue	        = elements.ElementAt(13).Value;
			dialogDressUpTittle	    = elements.ElementAt(14).Value;
			dialogDressUpText	    = elements.ElementAt(15).Value;
			dialogDressUpButtonYes	= elements.ElementAt(16).Value;
			dialogDressUpButtonNo	= elements.ElementAt(17).Value;
			// Here index 18 is the notification template and 19 and 20 are the messages, which is
			// not the order in which the fields are declared.
			notificationTemplate	= elements.ElementAt(18).Value;
			messageNoVideo	        = elements.ElementAt(19).Value;
			messageNoInApp	        = elements.ElementAt(20).Value;
            noteText                = elements.ElementAt(21).Value;
            testQuestionText        = elements.ElementAt(22).Value;
            continueButtonText      = elements.ElementAt(23).Value;

			// Only the first 14 texts are shaped for Arabic and Persian; the dialog, message, note
			// and button texts stay unshaped.
			if(chosenLanguage == "_ar" || chosenLanguage == "_ir")
			{
				Debug.Log("RadimoFiksaciju Arapskog");
				soundOn			        = ArabicSupport.ArabicFixer.Fix(soundOn, false, false);
				soundOff		        = ArabicSupport.ArabicFixer.Fix(soundOff, false, false);
				languages		        = ArabicSupport.ArabicFixer.Fix(languages, false, false);
				rate			        = ArabicSupport.ArabicFixer.Fix(rate, false, false);
				setName			        = ArabicSupport.ArabicFixer.Fix(setName, false, false);
				removeAds		        = ArabicSupport.ArabicFixer.Fix(removeAds, false, false);
				restore			        = ArabicSupport.ArabicFixer.Fix(restore, false, false);
				chooseLanguage	        = ArabicSupport.ArabicFixer.Fix(chooseLanguage, false, false);
				insertName		        = ArabicSupport.ArabicFixer.Fix(insertName, false, false);
				end				        = ArabicSupport.ArabicFixer.Fix(end, false, false);
				moreGames		        = ArabicSupport.ArabicFixer.Fix(moreGames, false, false);
				watchVideo		        = ArabicSupport.ArabicFixer.Fix(watchVideo, false, false);
				chapter			        = ArabicSupport.ArabicFixer.Fix(chapter, false, false);
				toBeContinue	        = ArabicSupport.ArabicFixer.Fix(toBeContinue, false, false);
			}
		}
		catch
		{
			// A parse error inside the try is only logged, but XElement.Parse above is outside it,
			// so bad XML still throws.
			Debug.Log("Error XML parssing....");
		}
	}	
}
