// Stand-in for the ad SDK's native ad classes (AudienceNetwork): NativeAd, AdChoices and
// NativeAdHandler, with the members the scripts use. There is no ad network here: LoadAd reports
// that no ad could be given, unless a test's own call served one (ServeNextAd).
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace AudienceNetwork
{
	public sealed class NativeAd : IDisposable
	{
		static string servedTitle, servedCallToAction;

		public string PlacementId { get; }
		public string Title { get; private set; }
		public string CallToAction { get; private set; }
		public string IconImageURL { get; private set; }
		public string CoverImageURL { get; private set; }
		public string AdChoicesImageURL { get; private set; }
		public Sprite IconImage { get; private set; }
		public Sprite CoverImage { get; private set; }
		public Sprite AdChoicesImage { get; private set; }
		public bool IsValid { get; private set; } = true;

		public FBNativeAdBridgeCallback NativeAdDidLoad { get; set; }
		public FBNativeAdBridgeErrorCallback NativeAdDidFailWithError { get; set; }
		public FBNativeAdBridgeCallback NativeAdWillLogImpression { get; set; }
		public FBNativeAdBridgeCallback NativeAdDidClick { get; set; }

		public NativeAd(string placementId)
		{
			PlacementId = placementId;
		}

		/// <summary>
		/// The next LoadAd, wherever it is, gets an ad with these texts. Only a test calls this.
		/// </summary>
		public static void ServeNextAd(string title, string callToAction)
		{
			servedTitle = title;
			servedCallToAction = callToAction;
		}

		public static implicit operator bool(NativeAd ad)
		{
			return ad != null && ad.IsValid;
		}

		public void RegisterGameObjectForImpression(GameObject gameObject, Button[] clickableButtons)
		{
			if (gameObject.GetComponent<NativeAdHandler>() == null) gameObject.AddComponent<NativeAdHandler>();
		}

		/// <summary>
		/// The answer comes in a later frame, as from the network.
		/// </summary>
		public void LoadAd()
		{
			string title = servedTitle, callToAction = servedCallToAction;
			servedTitle = servedCallToAction = null;
			Engine.current.After(0, null, () =>
			{
				if (!IsValid) return;
				if (title == null)
				{
					if (NativeAdDidFailWithError != null) NativeAdDidFailWithError("No fill");
					return;
				}
				Title = title;
				CallToAction = callToAction;
				if (NativeAdDidLoad != null) NativeAdDidLoad();
			});
		}

		public IEnumerator LoadIconImage(string url)
		{
			IconImage = LoadImage(url);
			yield break;
		}

		public IEnumerator LoadCoverImage(string url)
		{
			CoverImage = LoadImage(url);
			yield break;
		}

		public IEnumerator LoadAdChoicesImage(string url)
		{
			AdChoicesImage = LoadImage(url);
			yield break;
		}

		static Sprite LoadImage(string url)
		{
			if (string.IsNullOrEmpty(url)) return null;
			Texture2D texture = new WWW(url).texture;
			return texture == null ? null : new Sprite { name = texture.name };
		}

		public void Dispose()
		{
			IsValid = false;
		}
	}

	public class AdChoices : MonoBehaviour
	{
		public Image image;
		NativeAd nativeAd;

		public void SetNativeAd(NativeAd ad)
		{
			nativeAd = ad;
			if (image != null) image.sprite = ad.AdChoicesImage;
		}

		public void ResetNativeAd()
		{
			nativeAd = null;
			if (image != null) image.sprite = null;
		}
	}

	public class NativeAdHandler : MonoBehaviour
	{
	}
}
