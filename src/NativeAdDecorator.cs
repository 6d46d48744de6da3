/*
 * Chooses which native ad holder to show from the current background. Awake maps each element
 * value in the DecorationMap XML resource to its position in the list, and that position indexes
 * nativeAdHolders; values are matched against the background texture's name. ShowNativeAd
 * schedules ShowAdWithDelay half a second later, which activates the matching holder, hides the
 * others and asks its FacebookNativeAd to load. A separate actor ad is switched by its own pair of
 * methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Linq;

public class NativeAdDecorator : MonoBehaviour
{
    public BackgroundDecorator backgroundDecorator;
    private Dictionary<string, int> decorationMap;
    public GameObject narator;
    public GameObject[] nativeAdHolders;
    public GameObject nativeAdHolder;
    public int skin;

    public bool visible;
    private string prevBg = string.Empty;
    private string bg = string.Empty;

    public GameObject actorsNativeAd;
    public bool visibleActor;

    public bool started;

    void Awake()
    {
        this.decorationMap = new Dictionary<string, int>();
        TextAsset decorationMapAsset = (TextAsset)Resources.Load("XML/DecorationMap");
        XElement input = XElement.Parse(decorationMapAsset.ToString());
        XElement subDictionary = input.Element("decorationMap");
        IEnumerable<XElement> elements = subDictionary.Elements("element");
        string folder = string.Empty;
        int key = 0;
        // Keys follow document order from 0: with elements A then B, A maps to holder 0 and B to
        // holder 1. A repeated value makes Add throw.
        foreach (XElement element in elements)
        {
            folder = element.Value;
            decorationMap.Add(folder, key);
            key++;
        }
    }

    void Start()
    {
        // started stays false until the first matched ShowNativeAd, so that first call is never
        // skipped as a repeat.
        started = false;
        if (backgroundDecorator.backgroundImage.GetComponent<UnityEngine.UI.Image>().sprite != null)
        {
            prevBg = backgroundDecorator.backgroundImage.GetComponent<UnityEngine.UI.Image>().sprite.texture.name;
        }
    }

    public void ShowNativeAd()
    {
        bg = backgroundDecorator.backgroundImage.GetComponent<UnityEngine.UI.Image>().sprite.texture.name;
        // A repeat call while the same background is already shown does nothing. A background
        // missing from the map leaves the state untouched.
        if (this.visible && (bg == prevBg) && started)
        {
            return;
        }
        if (decorationMap.ContainsKey(bg))
        {
            started = true;
            visible = true;
            prevBg = bg;
            this.Invoke("ShowAdWithDelay", 0.5f);
        }
    }

    private void ShowAdWithDelay()
    {
        Debug.Log("SHOW NARATOR NATIVE ADD");
        bg = backgroundDecorator.backgroundImage.GetComponent<UnityEngine.UI.Image>().sprite.texture.name;
        // A background that changed to one missing from the map in the meantime shows no ad.
        if (!decorationMap.ContainsKey(bg))
        {
            HideNativeAd();
            return;
        }
        skin = decorationMap[bg];
        for (int index = 0; index < nativeAdHolders.Length; ++index)
        {
            if (index != skin && nativeAdHolders[index].activeInHierarchy)
            {
                nativeAdHolders[index].GetComponent<FacebookNativeAd>().HideNativeAd();
                nativeAdHolders[index].SetActive(false);
            }
        }
        nativeAdHolders[skin].SetActive(true);
        nativeAdHolders[skin].GetComponent<FacebookNativeAd>().LoadAd();
        visible = true;
    }

    public void HideNativeAd()
    {
        Debug.Log("HIDE NARATOR NATIVE ADD");
        if(nativeAdHolders[skin].activeInHierarchy)
        {
            // The pending delayed show is cancelled either way, so a hide that arrives within the
            // half-second delay wins.
            CancelInvoke("ShowAdWithDelay");
            nativeAdHolders[skin].GetComponent<FacebookNativeAd>().HideNativeAd();
            nativeAdHolders[skin].SetActive(false);
        }
        else
        {
            CancelInvoke("ShowAdWithDelay");
        }
        visible = false;
    }


    public void ShowActorNativeAd()
    {
        if (visibleActor == false)
        {
            visibleActor = true;
            actorsNativeAd.SetActive(true);
            actorsNativeAd.GetComponent<FacebookNativeAd>().LoadAd();
        }
    }

    public void HideActorNativeAd()
    {
        if (visibleActor)
        {
            // Deactivating first runs the holder's OnDisable, which already hides the panel unless
            // ads are removed.
            visibleActor = false;
            actorsNativeAd.SetActive(false);
            actorsNativeAd.GetComponent<FacebookNativeAd>().HideNativeAd();
        }
    }
}
