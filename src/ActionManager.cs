/*
 * Runs story actions: DoAction reads an ActionStory's function name and passes its string
 * parameters to ActorManager, StoryManager, SoundManager, PlayerPrefs or scene objects found by
 * path. Start takes both managers from the object named "Aplikacija", so DoAction depends on Start
 * having run first. A null function name only logs a message. An unknown name logs an error and
 * nothing else changes. The private helpers wrap ActorManager calls for clothes and for the actor
 * animation that is kept in GlobalVariables.strAnimActor.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionManager : MonoBehaviour {
	public ActorManager _actorManager;
	StoryManager _storyManager;
	// Use this for initialization
	void Start () {
		_actorManager=GameObject.Find("Aplikacija").GetComponent<ActorManager>();
		_storyManager=GameObject.Find("Aplikacija").GetComponent<StoryManager>();
	}
	/// <summary>
	/// Most cases index listParameter without checking its length, so those functions need at least
	/// one parameter, and ChangeClothesOther and ClockSet need two. A shorter list throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public void DoAction(ActionStory action){
		if(action.function!=null)
		{
			switch(action.function)
				{
                case "ChangeClothes":
                    //promeniti oblecu trenutnog glumca
                    Debug.Log("CHANGE CLOTHES!");
                    // The stored "actor_decor_Me" key is removed before the new clothing type is
                    // applied to the actor "Me".
                    if (PlayerPrefs.HasKey("actor_decor_Me"))
                    {
                        PlayerPrefs.DeleteKey("actor_decor_Me");
                    }
                    ChangeClothes(action.listParameter[0]);
                    break;
                case "ChangeClothesOther":
                    ChangeClothesOther(action.listParameter[0], action.listParameter[1]);
                    break;
			case "ChangeHairstyle":
					_actorManager.ChangeHairStyle(action.listParameter[0],"Me");
					break;
			case "AnimationActor":
					AnimationActor(action.listParameter[0]);
					// The text box checks the same animation name after the current actor has
					// played it.
					_storyManager._textBox.CheckCloud(action.listParameter[0]);
					break;
			case "AnimationActorStop":
					AnimationActor(action.listParameter[0]);
					_actorManager.AnimationActorCurrActor();
					_storyManager._textBox.CheckCloud(action.listParameter[0]);
					break;
			case "BasketballAnim":
					_storyManager.BallAnimation(action.listParameter[0]);
					break;
			case "BasketBall":
					_storyManager.BallSetActive(action.listParameter[0]);
					break;
			// The tag is set before BackgroundSet because BackgroundSet switches on the actor's
			// tag. Remove(0,6) drops the first six characters, turning "Actor_Ana" back into the
			// dictionary key "Ana". An empty parameter leaves the tag and the background as they
			// are.
			case "SetActorTag":
					if(action.listParameter[0]!=string.Empty)
					{
						_actorManager.GetCurrentActor().tag=action.listParameter[0];
						_actorManager.BackgroundSet(_actorManager.GetCurrentActor().name.Remove(0,6));
					}
					break;
			case "PaperAnim":
					_storyManager.PaperAnimation();
					break;
			case "PhotoAnim":
					_storyManager.PhotoAnimation();
					break;
			case "SoundOn":
					SoundManager.SoundAction(action.listParameter[0]);
					break;
            case "SoundOff":
                SoundManager.SoundStopAction(action.listParameter[0]);
                break;
			case "AnalitcStoryItem":
				break;
			case "NextScene":
				//idi na scena_1, 2,3 ,..... itd.
				GlobalVariables.SetNextScene(action.listParameter[0]);
				PlayerPrefs.SetString("LastChoiceBranch", action.listParameter[0]);
				PlayerPrefs.Save();
				break;
			case "ClockSet":
				//podesiti sat! ovde se vrti kazaljka;
				_actorManager.ClockSet(int.Parse(action.listParameter[0]),int.Parse(action.listParameter[1]));
				break;
			case "ShowChoiceser":
				//pokazati odabir
				_storyManager.ShowChoiceser();
				break;
			case "LightRoom":
				// Only the exact text "On" turns the image white. Any other value, including "on",
				// tints it gray at 66/255 (about 0.26) per channel.
				if(action.listParameter[0]=="On")
				{
					GameObject.Find("Canvas/Panel/Image").GetComponent<UnityEngine.UI.Image>().color=Color.white;
				}
				else
				{
					GameObject.Find("Canvas/Panel/Image").GetComponent<UnityEngine.UI.Image>().color=new Color(66/255.0f,66/255.0f,66/255.0f);
				}
				break;
			case "Background":
				//promeni se glomazni fon!
                if (action.listParameter.Count == 0)
                {
                    Debug.Log("LIST PARAMETER IS ZERO!");
                }
                else
                {
                    bool execTrigger = (GlobalVariables.storyBook.GetCurrentNumOfLine() != 0 || GlobalVariables.storyBook.GetCurrentNumOfStoryItem() != 0) && _storyManager.numberOfExecutedStoryLines > 0;
                    Debug.Log("ACTION MANAGER ZOVE SET BG!");
                    GameObject.Find("Canvas").GetComponent<BackgroundDecorator>().SetBackground(action.listParameter[0], execTrigger);
                }
				break;
			case "DressUp":
                // Progress is saved first, then the line index is moved on by one, before the
                // dress-up scene is entered.
                Aplikacija.Instance.SaveProgress();
                GlobalVariables.storyBook.SetCurrentLine(GlobalVariables.storyBook.GetCurrentNumOfLine()+1);
                if(PlayerPrefs.HasKey("NextScene_"))
				{
					PlayerPrefs.DeleteKey("NextScene_");
				}
                // With a non-empty list only "Swimsuit" changes scene, and any other first
                // parameter does nothing here. A null or empty list opens the normal dress-up
                // scene.
                if (action.listParameter != null && action.listParameter.Count>0)
                {
                    if (action.listParameter[0] == "Swimsuit")
                    {
                        GameObject.Find("Canvas").GetComponent<ScenaControler>().GoToDressUpSwimsuit();
                    }
                }
                else
                {
                    GameObject.Find("Canvas").GetComponent<ScenaControler>().GoToDressUp();
                }
				break;
            case "ResetClothes":
                // Resets to shirt and shorts and sets skirt, dress and blouse to "_#_". The
                // settings are saved, then reloaded by the actor's save key (the name after
                // "Actor_") before they are shown.
                ActorDecorator actorDec = _actorManager.GetCurrentActor().GetComponent<ActorDecorator>();
                actorDec.decorationSettings.shirt = "Shirts#Shirts_0";
                actorDec.decorationSettings.skirt = "_#_";
                actorDec.decorationSettings.pants = "JeansShorts#JeansShorts_0";
                actorDec.decorationSettings.dress = "_#_";
                actorDec.decorationSettings.blouse = "_#_";
                actorDec.decorationSettings.SaveDecoration();
                // Split('_')[1] keeps only the second part, so "Actor_Narator_Phone" would give
                // "Narator".
                actorDec.decorationSettings.LoadDecoration(_actorManager.GetCurrentActor().name.Split('_')[1]);
                actorDec.SetDressUpDecoration();
                break;
			case "SetCondition":
					// An empty list stores an empty string instead of deleting the key.
					// PhoneDecorator.SetCaller reads this key when it gets no actor name.
					if(action.listParameter.Count==0)
                    {
                        PlayerPrefs.SetString("StoryCondition", string.Empty);
                    }
                    else
                    {
                        PlayerPrefs.SetString("StoryCondition", action.listParameter[0]);
                    }
					PlayerPrefs.Save();
					break;
			case "NestedChoice":
					PlayerPrefs.SetString("NestedChoice",action.listParameter[0]);
					PlayerPrefs.Save();
					break;
            case "SetSkin":
                    // The parameters arrive as actor name then skin index, and SetSkin takes them
                    // the other way round. With fewer than two parameters nothing happens.
                    if (action.listParameter.Count > 1)
                    {
                        _actorManager.SetSkin(action.listParameter[1], action.listParameter[0]);
                    }
                    break;
            case "SetPhonePhoto":
                GameObject.Find("Actor_Narator_Phone").GetComponent<PhoneDecorator>().SetPhoto(action.listParameter[0]);
                    break;
            case "SetPhoneMesage":
                    Debug.Log("SET PHONE MESSAGE");
                    // An empty caller makes SetCaller fall back to the stored "StoryCondition".
                    if (action.listParameter.Count > 0)
                    {
                        GameObject.Find("Actor_Narator_Phone").GetComponent<PhoneDecorator>().SetCaller(action.listParameter[0]);
                    }
                    else
                    {
                        GameObject.Find("Actor_Narator_Phone").GetComponent<PhoneDecorator>().SetCaller(string.Empty);
                    }
                    break;
			default:
				Debug.LogError("Ne postoji HANDLER za funkciju : "+action.function);
				break;
				}
		}
		else
		{
			Debug.Log ("Nema akcije za ovaj deo price!!!");
		}
	}
	void ChangeClothes(string typeClothe)
	{
		_actorManager.ChangeClothes(typeClothe,"Me");
	}
	void ChangeClothesOther(string typeClothe, string actor)
	{
		_actorManager.ChangeClothes(typeClothe,actor);
	}
	/// <summary>
	/// The animation name is handed over through GlobalVariables.strAnimActor, which
	/// ActorManager.AnimationActor reads and then resets to "none".
	/// </summary>
	void AnimationActor(string anima)
	{
		GlobalVariables.strAnimActor=anima;
		_actorManager.AnimationActorCurrActor();
	}
}
