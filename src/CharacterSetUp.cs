/*
 * Holds inspector-assigned sprite arrays for each hair, pom-pom, clothing, sock and shoe slot,
 * next to the UI Image components for those slots, and runs DressOn from Awake.
 */
using UnityEngine;

public class CharacterSetUp : MonoBehaviour 
{
    public Sprite[] PamPams;
    public Sprite[] BackHear;
    public Sprite[] FrontHear;
    public Sprite[] Shirt;
    public Sprite[] Pants;
    public Sprite[] Dress;
    public Sprite[] LeftSock;
    public Sprite[] RightSock;
    public Sprite[] LeftShoe;
    public Sprite[] RightShoe;

    public UnityEngine.UI.Image BackHairObject;
    public UnityEngine.UI.Image FrontHairObject;
    public UnityEngine.UI.Image LeftPamObject;
    public UnityEngine.UI.Image RightPamObject;
    public UnityEngine.UI.Image ShirtObject;
    public UnityEngine.UI.Image PantsObject;
    public UnityEngine.UI.Image DressObject;
    public UnityEngine.UI.Image LeftSockObject;
    public UnityEngine.UI.Image RightSockObject;
    public UnityEngine.UI.Image LeftShoeObject;
    public UnityEngine.UI.Image RightShoeObject;

	/// <summary>
	/// Awake runs when the object is loaded, so DressOn runs before any Start method in the scene.
	/// </summary>
	void Awake () 
    {
        DressOn();
	}

    void DressOn()
    {
        
    
    }
	
}
