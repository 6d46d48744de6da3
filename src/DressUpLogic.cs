using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The model in the dress-up scenes. Shirt, blouse and dress exclude each other; skirt, pants and
/// shoes stand alone.
/// </summary>
public class DressUpLogic : MonoBehaviour
{
    public CharacterStruct Character;
    public ParticleSystem changeClothesParticle;
    // Off while a saved outfit is put back on.
    public bool canPlayChangeClothesParticle = true;

    public void ChangeDress(Sprite sprite)
    {
        Wear(Character.dress, sprite, Character.shirt, Character.blouse);
    }

    public void ChangeShirt(Sprite sprite)
    {
        Wear(Character.shirt, sprite, Character.dress, Character.blouse);
    }

    public void ChangeBlouse(Sprite sprite)
    {
        Wear(Character.blouse, sprite, Character.shirt, Character.dress);
    }

    public void ChangeSkirt(Sprite sprite)
    {
        Wear(Character.skirt, sprite);
    }

    public void ChangePants(Sprite sprite)
    {
        Wear(Character.pants, sprite);
    }

    public void ChangeLeftShoe(Sprite sprite)
    {
        Wear(Character.shoeLeft, sprite);
    }

    public void ChangeRightShoe(Sprite sprite)
    {
        Wear(Character.shoeRight, sprite);
    }

    /// <summary>
    /// Puts the sprite on the part and shows it, hides the parts it excludes and plays the particle.
    /// </summary>
    private void Wear(Image part, Sprite sprite, params Image[] excluded)
    {
        part.sprite = sprite;
        part.enabled = true;
        foreach (Image other in excluded)
        {
            if (other != null)
                other.enabled = false;
        }
        if (canPlayChangeClothesParticle && changeClothesParticle != null)
            changeClothesParticle.Play();
    }
}
