/*
 * Holds one actor's six clothing slots and saves them in PlayerPrefs under "actor_decor_" plus the
 * actor name. The slots are stored as one string joined with "|" in the fixed order shirt, blouse,
 * skirt, pants, dress and shoes. LoadDecoration splits that string back in the same order, so both
 * methods must keep the order in step.
 */
using UnityEngine;

public class ActorDecorSettings
{
    public string actorName;
    public string shirt="_#_";
    public string blouse = "_#_";
    public string skirt = "_#_";
    public string pants = "_#_";
    public string dress = "_#_";
    public string shoes = "_#_";

    /// <summary>
    /// An empty or null slot is written as "_#_", so the saved string always has six parts. For
    /// example, with only a shirt "a#b" set, the result is "a#b|_#_|_#_|_#_|_#_|_#_".
    /// </summary>
    public void SaveDecoration()
    {
        string s = string.Empty;

        if (!string.IsNullOrEmpty(shirt))
            s += shirt;
        else
            s +=  "_#_";

        if (!string.IsNullOrEmpty(blouse))
            s += "|"+blouse;
        else
            s +=  "|_#_";

        if (!string.IsNullOrEmpty(skirt))
            s += "|"+skirt;
        else
            s +=  "|_#_";

        if (!string.IsNullOrEmpty(pants))
            s += "|"+pants;
        else
            s +=  "|_#_";

        if (!string.IsNullOrEmpty(dress))
            s += "|"+dress;
        else
            s +=  "|_#_";

        if (!string.IsNullOrEmpty(shoes))
            s += "|"+shoes;
        else
            s +=  "|_#_";
        // actorName must be set before saving, and LoadDecoration sets it; a null name gives the
        // bare key "actor_decor_".
        string key = "actor_decor_" + actorName;
        PlayerPrefs.SetString(key, s);
        Debug.Log("SAVED "+key+" : " + s);
        PlayerPrefs.Save();
    }

    //returns false if no decoration found
    public bool LoadDecoration(string _actorName)
    {
        string key = "actor_decor_" + _actorName;
        actorName = _actorName;
        if (!PlayerPrefs.HasKey(key))
        {
            return false;
        }
        else
        {
            Debug.Log("Set decoration for" + _actorName);
            // The stored string must split into at least six "|" parts. The name is kept even when
            // no key exists, so a later SaveDecoration writes under it.
            string[] values = PlayerPrefs.GetString(key).Split('|');

            shirt = values[0];
            blouse = values[1];
            skirt = values[2];
            pants = values[3];
            dress = values[4];
            shoes = values[5];
            Debug.Log("LOAD D " +key+" "+ PlayerPrefs.GetString(key));
        }
        return true;

    }
}
