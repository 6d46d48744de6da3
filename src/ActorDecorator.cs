/*
 * Drives a UI actor's look: the face sprite by emotion name, the body sprite by outfit name, the
 * hair by child name, and layered dress-up clothing loaded through ActorDecorSettings. The actor
 * id is the part of the GameObject name after the first "_". It is used for both the saved
 * decoration key and the "actor_decor_simple_" skin key. On Start a saved skin index wins and
 * skips the dress-up layers; otherwise a saved decoration is applied. ChangeClothes also prefers a
 * saved decoration over the named outfit, and SetSkin writes the skin index that Start reads back.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActorDecorator : MonoBehaviour
{
    public GameObject emotion;
    public GameObject body;
    public GameObject hairFront;

    public Sprite emotionAnger, emotionContempt, emotionJoy, emotionNeutral, emotionSadness, emotionSurprise, emotionKiss;
    public Sprite bodyCasual, bodyDefault, bodyRomantic, bodySporty;

    public ActorDecorSettings decorationSettings;

    public CharacterStruct Character;

    public Sprite bodyEmpty;
    /// <summary>
    /// Created in Awake so that Start and any ChangeClothes call find a settings object before
    /// loading into it.
    /// </summary>
    void Awake()
    {
     
        decorationSettings = new ActorDecorSettings();
    }

    public Sprite[] skins;
    // Use this for initialization
    void Start()
    {

        // The object name must contain "_", so "Actor_3" gives the id "3"; without it, the [1]
        // index throws. A stored skin key returns early even when its value is empty, so the
        // dress-up decoration is then not applied.
        if (PlayerPrefs.HasKey("actor_decor_simple_"+gameObject.name.Split('_')[1]))
        {
            string s = PlayerPrefs.GetString("actor_decor_simple_" + gameObject.name.Split('_')[1]);
            if (!string.IsNullOrEmpty(s))
            {
                // The stored value is the index that SetSkin wrote, so it must lie within skins.
                this.body.GetComponent<Image>().sprite = this.skins[int.Parse(s)];
            }

            return;
        }


        if (decorationSettings.LoadDecoration(gameObject.name.Split('_')[1]))
        {
            SetDressUpDecoration();
         
        }

    }
    /// <summary>
    /// An unknown name logs an error and keeps the neutral sprite. A known name whose sprite field
    /// is unassigned also falls back to neutral.
    /// </summary>
    public void SetEmotion(string emo)
    {
        Sprite es = emotionNeutral;

        switch (emo)
        {
            case "Anger":
                es = emotionAnger;
                break;
            case "Contempt":
                es = emotionContempt;
                break;
            case "Joy":
                es = emotionJoy;
                break;
            case "Neutral":
                es = emotionNeutral;
                break;
            case "Sadness":
                es = emotionSadness;
                break;
            case "Surprise":
                es = emotionSurprise;
                break;
            case "Kiss":
                es = emotionKiss;
                break;
            default:
                Debug.LogError("UNKNOWN EMOTION " + emo+" ,on actor: "+gameObject.name);
                break;
        }
        if (es != null)
        {
            emotion.GetComponent<Image>().sprite = es;
        }
        else
        {
            es = this.emotionNeutral;
            emotion.GetComponent<Image>().sprite = es;
            Debug.LogError("EMOTION SPRITE IS NULL FOR " + emo+" ,on actor: "+gameObject.name);
        }

      
    }
    /// <summary>
    /// A saved dress-up decoration overrides the requested outfit and returns before any layer is
    /// hidden. Otherwise every clothing layer is hidden and the whole outfit comes from one body
    /// sprite, with bodyDefault used for unknown or unassigned names.
    /// </summary>
    public void ChangeClothes(string clothes)
    {
        if (decorationSettings.LoadDecoration(gameObject.name.Split('_')[1]))
        {
            Debug.Log("DECORATION OVERRIDE!");
            SetDressUpDecoration();
          
            return;
        }
        Character.dress.enabled = false;
        Character.shirt.enabled = false;
        Character.skirt.enabled = false;
        Character.blouse.enabled = false;
        Character.pants.enabled = false;
        Character.shoeLeft.enabled = false;
        Character.shoeRight.enabled = false;

        Sprite s = bodyDefault;
        switch (clothes)
        {
            case "Casual":
                s = bodyCasual;
                break;
            case "Default":
                s = bodyDefault;
                break;
            case "Romantic":
                s = bodyRomantic;
                break;
            case "Sporty":
                s = bodySporty;
                break;
            default:
                Debug.LogError("UNKNOWN CLOTHES " + clothes+" ,on actor: "+gameObject.name);
                break;
        }
        if (s != null)
        {
            body.GetComponent<Image>().sprite = s;
        }
        else
        {
            s = this.bodyDefault;
            body.GetComponent<Image>().sprite = s;
            Debug.LogError("CLOTHES SPRITE IS NULL FOR " + clothes+" ,on actor: "+gameObject.name);
        }
    }

    /// <summary>
    /// Shows only the child of hairFront whose name equals style; with no match, every child is
    /// hidden. Does nothing when hairFront is unassigned.
    /// </summary>
    public void ChangeHairStyle(string style)
    {
        if (this.hairFront == null)
        {
            return;
        }

        for (int i = 0; i < hairFront.transform.childCount; i++)
        {
            if (hairFront.transform.GetChild(i).name == style)
            {
                hairFront.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                hairFront.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Each slot holds "folder#sprite", and "_" in the folder part means the slot is unused. Every
    /// layer is hidden first, so an unused slot shows nothing of an earlier outfit. The order
    /// matters: a shirt, skirt or blouse turns the dress off after it was turned on.
    /// </summary>
    public void SetDressUpDecoration()
    {

        Debug.Log("SET DRESS DECORATION " + gameObject.name);

        Character.dress.enabled = false;
        Character.shirt.enabled = false;
        Character.skirt.enabled = false;
        Character.blouse.enabled = false;
        Character.shoeLeft.enabled = false;
        Character.shoeRight.enabled = false;
        Character.pants.enabled = false;

        string[] values;

        values = decorationSettings.dress.Split('#');
        if (values[0] != "_")
        {
            // Sprites are looked up by name under "Texture/DressUp/" plus the folder part, so
            // values[1] must exist whenever the folder is not "_".
            Character.dress.sprite = GlobalVariables.GetSpriteByName(values[1], "Texture/DressUp/" + values[0]);
            Character.dress.enabled = true;
        }

        values = decorationSettings.shirt.Split('#');
        if (values[0] != "_")
        {
            Character.shirt.sprite = GlobalVariables.GetSpriteByName(values[1], "Texture/DressUp/" + values[0]);
            Character.dress.enabled = false;
            Character.shirt.enabled = true;
        }

        values = decorationSettings.skirt.Split('#');
        if (values[0] != "_")
        {
            Character.skirt.sprite = GlobalVariables.GetSpriteByName(values[1], "Texture/DressUp/" + values[0]);
            Character.dress.enabled = false;
            Character.skirt.enabled = true;
        }


        values = decorationSettings.blouse.Split('#');
        if (values[0] != "_")
        {
            Character.blouse.sprite = GlobalVariables.GetSpriteByName(values[1], "Texture/DressUp/" + values[0]);
            Character.dress.enabled = false;
            Character.blouse.enabled = true;
        }

        values = decorationSettings.shoes.Split('#');
        if (values[0] != "_")
        {
            Character.shoeLeft.sprite = GlobalVariables.GetSpriteByName(values[1], "Texture/DressUp/" + values[0]);
            Character.shoeLeft.enabled = true;
            //RIGHT SHOE
            string[] value = values[1].Split('_');
            // The right shoe uses the left shoe's number plus one, in the same folder: a left
            // "shoe_4" pairs with "shoe_5". The sprite name therefore needs a "_" followed by an
            // integer.
            Character.shoeRight.sprite = GlobalVariables.GetSpriteByName(value[0] + "_" + (int.Parse(value[1]) + 1).ToString(), "Texture/DressUp/" + values[0]);
            Character.shoeRight.enabled = true;
        }


        // Pants are applied last, and unlike shirt, skirt and blouse they do not turn the dress
        // off.
        values = decorationSettings.pants.Split('#');
        if (values[0] != "_")
        {
            Character.pants.sprite = GlobalVariables.GetSpriteByName(values[1], "Texture/DressUp/" + values[0]);
            Character.pants.enabled = true;
        }

        //set to empty
        body.GetComponent<Image>().sprite = this.bodyEmpty;


    }
    /// <summary>
    /// Uses the same "folder#sprite" rule as SetDressUpDecoration, but only sets the sprite and
    /// leaves the Image's enabled state alone; an unused slot keeps the old sprite.
    /// </summary>
    void LoadAndSetSprite(Image target, string data)
    {

        string[] values = data.Split('#');
        if (values[0] != "_")
        {
            target.sprite = GlobalVariables.GetSpriteByName(values[1], "Texture/DressUp/" + values[0]);
        }
    }
    /// <summary>
    /// Updates the body at once and stores the index under the simple key. On the next Start, that
    /// key takes precedence over any saved dress-up decoration.
    /// </summary>
    public void SetSkin(int skinIndex)
    {
        this.body.GetComponent<Image>().sprite = this.skins[skinIndex];
        PlayerPrefs.SetString("actor_decor_simple_" + gameObject.name.Split('_')[1], skinIndex.ToString());
    }
}
