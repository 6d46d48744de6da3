/*
 * Restores a saved outfit onto the actor model when the scene starts, records the player's later
 * choices per clothing category, and saves them only when the save dialog is confirmed.
 * SetActorData stores each category as a "textureName#spriteName" string, and Start splits that
 * string back apart to find the sprite under Texture/DressUp. Locked items go through a rewarded
 * video: OnLockedItemClick remembers the item, then the success callback unlocks it and the
 * failure callback shows the message popup. SetInterface runs at the end of Start and finds the
 * popups in the scene and fills in their localized texts.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class DressUpController : MonoBehaviour
{
    /// <summary>
    /// Set by OnLockedItemClick to the parent of the pressed lock button; OnVideoRewardSuccess acts
    /// on whatever it holds, so that call must come first.
    /// </summary>
    public GameObject objectToBeUnlocked;

    private ActorDecorSettings decorationSettings;

    public DressUpLogic actorModel;

    public string actorName = "Me";

    public GameObject dialog;
    public GameObject messagePopup;

    private void Start()
    {
        decorationSettings = new ActorDecorSettings();

        // The flag is false only while the saved items below are applied, and is set true again
        // once restoring is done.
        actorModel.canPlayChangeClothesParticle = false;

        if (decorationSettings.LoadDecoration(actorName))
        {
            // Saved clothes are not applied in the DressUpSwimsuit scene, though the interface is
            // still set up.
            if (Application.loadedLevelName != "DressUpSwimsuit")
            {
                // val[0] is the texture name, used as the resource folder, and val[1] is the
                // sprite name; a texture part of "_" marks an empty slot.
                string[] val = decorationSettings.dress.Split('#');
                if (val[0] != "_")
                {
                    actorModel.ChangeDress(GlobalVariables.GetSpriteByName(val[1], "Texture/DressUp/" + val[0]));
                }
                val = decorationSettings.shirt.Split('#');
                if (val[0] != "_")
                {
                    actorModel.ChangeShirt(GlobalVariables.GetSpriteByName(val[1], "Texture/DressUp/" + val[0]));
                    
                }
                val = decorationSettings.skirt.Split('#');
                if (val[0] != "_")
                {
                    actorModel.ChangeSkirt(GlobalVariables.GetSpriteByName(val[1], "Texture/DressUp/" + val[0]));
                }
                val = decorationSettings.blouse.Split('#');
                if (val[0] != "_")
                {
                    actorModel.ChangeBlouse(GlobalVariables.GetSpriteByName(val[1], "Texture/DressUp/" + val[0]));
                }

                val = decorationSettings.shoes.Split('#');
                if (val[0] != "_")
                {
                    actorModel.ChangeLeftShoe(GlobalVariables.GetSpriteByName(val[1], "Texture/DressUp/" + val[0]));
                }

                // Only one shoe is saved, and the right shoe is the sprite whose numeric suffix is
                // one higher. For "shoes#shoe_3" the left foot gets shoe_3 and the right gets
                // shoe_4.
                val = decorationSettings.shoes.Split('#');
                if (val[0] != "_")
                {
                    int order = Convert.ToInt32(val[1].Split('_')[1]);
                    string spriteName = val[1].Split('_')[0] + "_" + (order + 1).ToString();
                    actorModel.ChangeRightShoe(GlobalVariables.GetSpriteByName(spriteName, "Texture/DressUp/" + val[0]));
                }
                val = decorationSettings.pants.Split('#');
                if (val[0] != "_")
                {
                    actorModel.ChangePants(GlobalVariables.GetSpriteByName(val[1], "Texture/DressUp/" + val[0]));
                }
            }
        }
        actorModel.canPlayChangeClothesParticle = true;

        SetInterface();
    }

    /// <summary>
    /// Used to be a subscription for the ad reward event.
    /// </summary>
    public void OnVideoRewardSuccess()
    {
        // Invoking the item's own click applies it the way a normal selection would, then the lock
        // overlay is hidden.
        objectToBeUnlocked.GetComponent<Button>().onClick.Invoke();
        objectToBeUnlocked.transform.FindChild("LockedItem").gameObject.SetActive(false);
    }    
    
    
    /// <summary>
	/// Used to be a subscription for the ad reward event.
	/// </summary>
	public void OnVideoRewardFailed()
	{
		// Shows the popup that SetInterface filled with the no-video message, through the
		// MenuManager on this same object.
		gameObject.GetComponent<MenuManager>().ShowPopUpMenu (messagePopup);
	}

    /// <summary>
    /// Loads every sprite at the Resources path and returns the last one whose name matches, or
    /// null if none does.
    /// </summary>
    private Sprite LoadSprite(string name, string path)
    {
        Debug.Log(path + " " + name);
        Sprite iconReference = null;
        Sprite[] icons = Resources.LoadAll<Sprite>(path);
        for (int i = 0; i < icons.Length; i++)
        {
			Debug.Log ("S NAME " + icons [i].name);
            if (icons[i].name == name)
            {
                iconReference = icons[i];
            }
        } 
        return iconReference;
    }

    /// <summary>
    /// Sets the button's sprite in the decoration settings of the player.
    /// </summary>
    /// <param name="button">The gameobject button which triggers the setting.</param>
    /// <param name="category">The category in the information delivery.</param>
    public void SetActorData(GameObject button, string category)
    {
        if (button != null && !string.IsNullOrEmpty(category))
        {
            // Builds, from the sprite currently shown on the button, the same "texture#sprite"
            // form that Start splits.
            string saveName = button.GetComponent<Image>().sprite.texture.name + "#" + button.GetComponent<Image>().sprite.name;
            switch (category)
            {
                case "shirt":
                    // Shirt, blouse and dress exclude each other in the saved settings: picking
                    // one clears the other two. Only the settings change here; the model itself is
                    // not touched.
                    decorationSettings.shirt = saveName;
                    ClearCategory("dress");
                    ClearCategory("blouse");
                    break;
                case "blouse":
                    decorationSettings.blouse = saveName;
                    ClearCategory("shirt");
                    ClearCategory("dress");
                    break;
                case "skirt":
                    decorationSettings.skirt = saveName;
                    break;
                case "pants":
                    decorationSettings.pants = saveName;
                    break;
                case "dress":
                    decorationSettings.dress = saveName;
                    ClearCategory("shirt");
                    ClearCategory("blouse");
                    break;
                case "shoes":
                    decorationSettings.shoes = saveName;
                    break;
                default:
                    Debug.LogError("UNKNOWN CATEGORY! " + category);
                    break;
            }
        }
        else
        {
            Debug.LogError("NULL BUTTON OBJECT OR CATEGORY!");
        }
    }
    /// <summary>
    /// Clears the category.
    /// </summary>
    /// <param name="category">The category that will be cleared.</param>
    public void ClearCategory(string category)
    {
        switch (category)
        {
            case "shirt":
                // A cleared category holds string.Empty, not the "_" marker that Start checks for.
                decorationSettings.shirt = string.Empty;
                break;
            case "blouse":
                decorationSettings.blouse = string.Empty;
                break;
            case "skirt":
                decorationSettings.skirt = string.Empty;
                break;
            case "pants":
                decorationSettings.pants = string.Empty;
                break;
            case "dress":
                decorationSettings.dress = string.Empty;
                break;
            case "shoes":
                decorationSettings.shoes = string.Empty;
                break;
            default:
                Debug.LogError("UNKNOWN CATEGORY! " + category);
                break;
        }
    }

    /// <summary>
    /// Settings for the dressup saving.
    /// </summary>
    public void OnSaveSettings()
    {
        gameObject.GetComponent<MenuManager>().ShowPopUpMenu(dialog);
    }
    /// <summary>
    /// Used for the lock button. We should get the locked item.
    /// </summary>
    /// <param name="caller">The gameobject which triggered the event.</param>
    public void OnLockedItemClick(GameObject caller)
    {
		// The lock button sits inside the item, so its parent is the item whose Button and
		// LockedItem child are used after the reward.
		objectToBeUnlocked = caller.transform.parent.gameObject;
		ZenvirixCMS.Instance.ShowVideoReward(Convert.ToInt32(ZenvirixCMS.REWARD_VIDEO));
    }


    /// <summary>
    /// Sets the texts of the save dialog and the message popup.
    /// </summary>
    private void SetInterface()
    {
        // Replaces any dialog and popup assigned in the inspector with the objects found at these
        // scene paths.
        dialog = GameObject.Find("Canvas/PopUps/PopUpDialog");
        dialog.transform.FindChild("AnimationHolder/Body/HeaderHolder/TextHeader").gameObject.GetComponent<Text>().text = LanguageManager.dialogDressUpTittle;
        dialog.transform.FindChild("AnimationHolder/Body/ContentHolder/TextBG/TextDialog").gameObject.GetComponent<Text>().text = LanguageManager.dialogDressUpText;
        dialog.transform.FindChild("AnimationHolder/Body/ButtonsHolder/ButtonYes/Text").gameObject.GetComponent<Text>().text = LanguageManager.dialogDressUpButtonYes;
        dialog.transform.FindChild("AnimationHolder/Body/ButtonsHolder/ButtonNo/Text").gameObject.GetComponent<Text>().text = LanguageManager.dialogDressUpButtonNo;

        messagePopup = GameObject.Find("Canvas/PopUps/PopUpMessage");
        messagePopup.transform.FindChild("AnimationHolder/Body/ContentHolder/TextBG/TextMessage").gameObject.GetComponent<Text>().text = LanguageManager.messageNoVideo;
    }


    /// <summary>
    /// Gets the aspect ratio.
    /// </summary>
    /// <returns>The aspect ratio.</returns>
    /// <param name="x">The width.</param>
    /// <param name="y">The height.</param>
    public static Vector2 GetAspectRatio(int x, int y)
    {
        // Searches upward for the smallest height at which width/height times that height, rounded
        // to two decimals, equals a whole number. For 1920 by 1080 the ratio is 1.777..., heights
        // 1 to 8 give values such as 1.78 and 14.22, and height 9 gives 16, so the result is (16,
        // 9).
        float ratio = (float)x / y;
        for (int height = 1; ; height++)
        {
            if (Math.Round(ratio * height, 2) ==
                Mathf.RoundToInt(ratio * height))
            {
                return new Vector2(
                    (float)Math.Round(ratio * height, 2), height);
            }
        }
    }
    /// <summary>
    /// Save Settings
    /// </summary>
    /// <param name="result">If set to <c>true</c> result.</param>
    public void SetFinishDialogResult(bool result)
    {
        // Only confirming closes the transition cover, saves and shows the scene-change
        // interstitial. Declining saves nothing.
        if (result)
        {
            GameObject.Find("Canvas/TransitionCover").GetComponent<Animator>().SetBool("IsOpen", false);
			decorationSettings.SaveDecoration();
			ZenvirixCMS.Instance.ShowInterstitial(ZenvirixCMS.CHANGE_SCENES_INTERSTITIAL);
        }
    }


}
