/*
 * On start, loads the scene named in nextScene, or Splash when none was set.
 */
using UnityEngine;

public class PreloadScript : MonoBehaviour {

	public static string nextScene;
	
	void Start () 
	{
        if (nextScene == null)
        {
            nextScene = "Splash";
        }
        Application.LoadLevel(nextScene);
	}
}
