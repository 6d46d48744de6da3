using UnityEngine;

public class InterstitialLink : MonoBehaviour
{
    public string appLink;
    public Texture startInterstitial;
    public Texture exitInterstitial;
    public string startInterstitialLink;
    public string exitInterstitialLink;
    public void GetApp()
    {

        string link = string.Empty;
		string[] parts = appLink.Split('?');
		if (parts.Length > 1)
		{
			link = ("market://details?" + parts[1]);
		}
		Debug.Log (link);
        if (!string.IsNullOrEmpty(link))
        {
            Application.OpenURL(link);
        }
        else
        {
            Application.OpenURL(appLink);
        }

    }
}
