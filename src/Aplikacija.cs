/*
 * Scene-level hub reached through a lazily found singleton. On the MainMenu scene it builds the
 * story book, and it saves progress whenever the app is paused. Its public methods are button
 * callbacks that open store URLs, play UI sounds, show a reward video or start in-app purchases.
 */
using UnityEngine;
using UnityEngine.UI;


public class Aplikacija : MonoBehaviour 
{
	private static Aplikacija instance;
	public string rateUrlGooglePlay;
	public string rateUrlAppStore;
	public string moreGamesUrlGooglePlay;
	public string moreGamesUrlAppStore;

	public static Aplikacija Instance
	{
		get
		{
			// Awake does not set the instance. The first access searches the scene instead, and it
			// returns null if the scene has no Aplikacija.
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(Aplikacija)) as Aplikacija;
			}
			return instance;
		}
	}

	
	void Awake(){
		if (Application.loadedLevelName == "MainMenu"){//kad se prvi put ucitava
			GlobalVariables.SetStoryBook();
		}
	}
	

	public void Rate(){
		Application.OpenURL(rateUrlGooglePlay);
	}

	public void MoreGames(){
		Application.OpenURL(moreGamesUrlGooglePlay);
	}

	void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus){
			Debug.Log("Out of game");
			SaveProgress();
		}else{
			Debug.Log("Back to game");
		}
	}

	public void SaveProgress(){
		Debug.Log("...Save progress..");
		GlobalVariables.SaveCurrentProgress();
	}

	//AD SCRIPTS


	public void PlayVideo(){
		ZenvirixCMS.Instance.ShowVideoReward (int.Parse(ZenvirixCMS.REWARD_VIDEO));
	}

	public void SoundClick(){
		SoundManager.PlayClickInterface();
	}
	
	public void SoundChoiceser(){
		SoundManager.PlayClickChoiceser();
	}
	
	public void SoundNext(){
		SoundManager.PlayClickNext();
	}
	
	//Purchase
	public void RemoveAds(){
		ZenvirixAndroidInApps.Instance.BuyInApp("remove_ads");
	}
	
	public void Restore(){
		ZenvirixAndroidInApps.Instance.Restore();
	}

	public void FakeBuy(){
	}
}
