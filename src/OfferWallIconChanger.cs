/*
 * Cycles a RawImage through icons every timePeriodOfChange seconds. When enabled, it uses the
 * cross-promotion game list if that service exists, is online and has data, and otherwise the
 * local listOfIcons. Each loop shows one icon, advances the shared index, waits, then starts
 * itself again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OfferWallIconChanger : MonoBehaviour {
    RawImage iconHolder;
    public float timePeriodOfChange = 3f;
    public Texture[] listOfIcons;
    /// <summary>
    /// Shared by both loops and kept across disable and enable, so cycling resumes from the last
    /// index, wrapped to the length of the list the loop shows.
    /// </summary>
    int currentIconNumber = 0;
    void Awake()
    {
        iconHolder = gameObject.GetComponent<RawImage>();
    }

    /// <summary>
    /// Unity stops a component's coroutines when its object is disabled, so the loop is chosen
    /// afresh each time the component is enabled.
    /// </summary>
    void OnEnable()
    {   
        if (CrossPromotion.Instance != null)
        {
            if (CrossPromotion.internetOn && CrossPromotion.hasData)
            {
                //connected 
                StartCoroutine("ChangeIconOnline");
            }
            else
            {
                //cache
                StartCoroutine("ChangeIconOffline");

            }
        }
        else
        {
            //not connected
            StartCoroutine("ChangeIconOffline");
        }
    }

    IEnumerator ChangeIconOnline()
    {
        // The modulo keeps the index valid when it was left past the end, for instance by the
        // other list; index 4 with 3 games shows game 1, and the index then resets to 0.
        iconHolder.texture = CrossPromotion.ListGamesOfferWall[currentIconNumber % CrossPromotion.ListGamesOfferWall.Count].appIcon;
        if (currentIconNumber < CrossPromotion.ListGamesOfferWall.Count - 1)
        {
            currentIconNumber++;
        }
        else
        {
            currentIconNumber = 0;
        }
        yield return new WaitForSeconds(timePeriodOfChange);
        // Each cycle starts a new coroutine by name, so the icons keep changing until the object
        // is disabled.
        StartCoroutine("ChangeIconOnline");
    }

    IEnumerator ChangeIconOffline()
    {
        Debug.Log("Change Icon Offline!");
        iconHolder.texture = listOfIcons[currentIconNumber % listOfIcons.Length];
        if (currentIconNumber < listOfIcons.Length - 1)
        {
            currentIconNumber++;
        }
        else
        {
            currentIconNumber = 0;
        }

        yield return new WaitForSeconds(timePeriodOfChange);
        StartCoroutine("ChangeIconOffline");
    }
}
