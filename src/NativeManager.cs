/*
 * Component with static loadTime and refreshTime values shared by all instances, plus public and
 * private Transform references.
 */
using UnityEngine;

public class NativeManager : MonoBehaviour 
{
    public static float loadTime = 15f;
    public static float refreshTime = 45f;
    
    private Transform outScreenParent;
    public Transform scrollParent;
    public Transform currentParent;
    public Transform currentParent2;
    private Transform mainMenuHolder;
}
