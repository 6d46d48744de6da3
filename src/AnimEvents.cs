/*
 * Two parameterless hooks: one loads the LoadingTransition scene, the other deactivates this
 * object's parent GameObject.
 */
using UnityEngine;

public class AnimEvents : MonoBehaviour 
{
    public void LoadScene()
    {
        Application.LoadLevel("LoadingTransition");
    }

    public void LoadingTurnOffObject()
    {
        transform.parent.gameObject.SetActive(false);
    }
}
