/*
 * Extension methods that return the Animator, TextMesh or SpriteRenderer component of a GameObject
 * or Transform, so callers can write obj.Animator() instead of GetComponent<Animator>().
 */
using UnityEngine;

// https://docs.microsoft.com/en-us/dotnet/csharp/programming-guide/classes-and-structs/extension-methods
// https://www.youtube.com/watch?v=93r1NEQpYMc
// https://www.youtube.com/watch?v=uavn3P1WOh0 


// Prve metode se dodaju na GameObject, a druge na Transform, i vracaju odgovarajucu komponentu.
internal static class Extensions
{
    public static Animator Animator(this GameObject gameObject)
    {
        // GetComponent looks only on this object, not its children, and returns null when the
        // component is missing, so callers must check the result.
        return gameObject.GetComponent<Animator>();
    }

    public static TextMesh TextMesh(this GameObject gameObject)
    {
        return gameObject.GetComponent<TextMesh>();
    }

    public static SpriteRenderer SpriteRenderer(this GameObject gameObject)
    {
        return gameObject.GetComponent<SpriteRenderer>();
    }

    // ------------ ISTA ODREDBA ZA TRANSFORM

    public static Animator Animator(this Transform transform)
    {
        // A Transform shares its GameObject's components, so each Transform overload returns the
        // same component as its GameObject twin.
        return transform.GetComponent<Animator>();
    }

    public static TextMesh TextMesh(this Transform transform)
    {
        return transform.GetComponent<TextMesh>();
    }

    public static SpriteRenderer SpriteRenderer(this Transform transform)
    {
        return transform.GetComponent<SpriteRenderer>();
    }
}
