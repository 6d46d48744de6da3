using UnityEngine;

public class OfferWallLink : MonoBehaviour {


	[SerializeField]
	public string appLink;
public void GetApp()
    {

        string link = string.Empty;
		// Same rewrite as InterstitialLink; a link without '?' is opened as given.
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
