using UnityEngine;

/// <summary>
/// Splash scene: waits a few seconds for the start interstitial, shows it when loaded, then turns
/// the fake loading on and lets the splash go on.
/// </summary>
public class StartInterstitialIntro : MonoBehaviour
{
	private static StartInterstitialIntro instance;

	public float waitTime = 4f;
	// Its animation later calls AnimEvents.LoadScene.
	public GameObject splash;

	private bool waitEnded = false;

	public static StartInterstitialIntro Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(StartInterstitialIntro)) as StartInterstitialIntro;
			}
			return instance;
		}
	}

	void Start ()
	{
		Invoke ("EndWait", waitTime);
	}

	/// <summary>
	/// Ends the wait now; does nothing once it has ended.
	/// </summary>
	public void SpeedUp ()
	{
		CancelInvoke ("EndWait");
		EndWait ();
	}

	void EndWait ()
	{
		if (waitEnded)
			return;
		waitEnded = true;

		// The phone's side answers a shown ad with HandleOnAdClosed, which calls
		// EnableFakeLoadingAndLoadSplash.
		if (ZenvirixCMS.Instance != null && ZenvirixCMS.Instance.adLoaded)
			ZenvirixCMS.Instance.StartInterstitialBeforeSplashFinished ();
		else
			EnableFakeLoadingAndLoadSplash ();
	}

	public void EnableFakeLoadingAndLoadSplash ()
	{
		if (FakeLoading.Instance != null)
			FakeLoading.Instance.SetShowFakeLoading ();
		if (splash != null)
			splash.SetActive (true);
	}
}
