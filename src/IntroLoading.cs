/*
 * Loads the scene named Splash when LoadSpashScreen is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IntroLoading : MonoBehaviour
{
    public void LoadSpashScreen()
    {
        Application.LoadLevel("Splash");
    }
}
