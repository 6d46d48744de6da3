/*
 * Calls a method by name on the current Unity Android activity, with no argument or with one
 * string, int or object argument. Each overload gets the UnityPlayer Java class, reads its static
 * currentActivity field and calls the named method on it. The bool result only tells whether the
 * call finished without an exception. The Java method's own return value is not passed back.
 */
using UnityEngine;

public class AndroidExtension {


	/// <summary>
	/// Android方式运行
	/// </summary>
	public static bool CallMethod(string methodName)
    {
        try
        {
            // Both Java handles are disposed when their using blocks end, so each call releases
            // its references to the player class and the activity.
            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    joActivity.Call(methodName);
                }
            }
            return true;
        }
        catch
        {
            // An exception from any step, whether reaching the activity or calling the method, is
            // caught here and reported only as false.
            return false;
        }
    }

    /// <summary>
    /// Android方式运行
    /// </summary>
    public static bool CallMethod(string methodName, string value)
    {
        try
        {
            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
					joActivity.Call(methodName, value);
                }
            }
            return true;
        }
        catch
        {
            return false;
        }
    }

	/// <summary>
	/// Android方式运行
	/// </summary>
	public static bool CallMethod(string methodName, int value)
    {
        try
        {
            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
					joActivity.Call(methodName, value);
                }
            }
            return true;
        }
        catch
        {
            return false;
        }
    }
	
	/// <summary>
	/// Android方式运行
	/// </summary>
	public static bool CallMethod(string methodName, object value)
    {
        try
        {
            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
					joActivity.Call(methodName, value);
                }
            }
            return true;
        }
        catch
        {
            return false;
        }
    }

}
