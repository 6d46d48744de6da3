/*
 * Manages the on-screen actors: it registers them, shows one at a time, moves the background by
 * the actor's tag, and applies clothes, hair, emotion, skin and extra animations. Awake looks up
 * the scene references. Start fills dicActors from the story book's actor data, reapplies any
 * outfits and hairstyles that were changed before, hides every actor, then applies the player's
 * saved look. ShowActor sets currentActor, and GetCurrentActor, ClockSet, AnimationActorCurrActor
 * and AnimationNaratorSet all read it. Actors that have an ActorDecorator are styled through it.
 * The rest are styled by loading sprites and toggling child images.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActorManager : MonoBehaviour 
{
	MenuManager _menuManager;
	//aktuelni glumac
	string currentActor="none";
    //collection aktera
	public Dictionary<string,GameObject> dicActors;
	//oblece koji se menjaju
	public List<Sprite[]> tex_Actor;//0=shirt, 1 blouse, 2 = pants, 3 = skirt, 4=dress
	Animator anim_background;
	//controler
	StoryManager _storyManager;
    NativeAdDecorator nativeAdDecorator;

	/// <summary>
	/// Awake runs before any Start, so these references are ready when the actors are set up in
	/// Start.
	/// </summary>
	void Awake () 
	{
		_menuManager=GameObject.Find("Canvas").GetComponent<MenuManager>();
		anim_background=GameObject.Find("Canvas/Panel/Image").GetComponent<Animator>();
		_storyManager=GameObject.Find("Aplikacija").GetComponent<StoryManager>();
        nativeAdDecorator = GameObject.Find("Canvas/Panel/NativeAdsHolder").GetComponent<NativeAdDecorator>();
	}
	// Use this for initialization
    void Start()
    {

		dicActors = new Dictionary<string, GameObject>();
		Transform holderActors=GameObject.Find("Canvas/Panel/Talk").transform;

		Transform currActor;

		foreach(string actor in GlobalVariables.storyBook.dicActorsData.Keys)
        {
			// Only actors that have a matching child under Talk are registered. Missing ones are
			// logged and skipped, so dicActors can hold fewer entries than the story data.
			currActor=holderActors.FindChild("Actor_"+actor);
			if(currActor)
            {
				dicActors.Add(actor,currActor.gameObject);
				//proveri da li ima promene u odeci, tj da li je prosao neku storiju gde se promenio outfit posto je naruc
				//ili se promenio hairstyle
				if(GlobalVariables.storyBook.dicActorsData[actor].clothes!="Default")
                {
					//znaci promenila se obeca sad iskasti promenu
					ChangeClothes(GlobalVariables.storyBook.dicActorsData[actor].clothes,actor);
				}
				if(GlobalVariables.storyBook.dicActorsData[actor].hair!="Straight")
                {
					ChangeHairStyle(GlobalVariables.storyBook.dicActorsData[actor].hair,actor);
				}

			}
            else
            {
				Debug.LogWarning("Nema ga odgovarajuci actor : _"+actor+"_");
			}
		}
		// Every actor is hidden before the player's look is applied. "Me" must be registered, or
		// the two calls below throw.
		CloseAll();
		ChangeClothes(GlobalVariables.strMyClothes,"Me");
		ChangeHairStyle(GlobalVariables.strMyHairstyle,"Me");
    }
    
	public void CloseAll()
    {
		// "none" only hides everyone if no actor key is literally "none". currentActor then
		// becomes "none".
		ShowActor("none");
	}
	
	//pokazati samo onog kog treba b
	public void ShowActor(string name)
    {
		// Every registered actor is visited. The named one gets its open animation; all others get
		// the stop animation plus AnimationActorStop for their extra animations. A name that is
		// not a key closes them all.
		foreach(string actor  in dicActors.Keys)
        {
			if(name==actor)
            {
				bool opened=_menuManager.PlayOpenSingleAnimaton(dicActors[actor].GetComponent<Animator>());
				// On false, the text box's scale animation is finished and its scale is forced to
				// 1. Otherwise the text box animator is stopped 0.05 s later.
				if(opened==false)
                {
                    Debug.Log("!!!!!!!!!! _storyManager._textBox.AnimScaleFinish()");
					_storyManager._textBox.AnimScaleFinish();
                    _storyManager._textBox.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
				}else
                {
					// Started by name, so the string must match the method's name.
					StartCoroutine("StopTextBoxAnimation");
				}
			}
            else
            {
				_menuManager.PlayStopSingleAnimaton(dicActors[actor].GetComponent<Animator>());
				AnimationActorStop(dicActors[actor].transform);								
			}
		}
		// Set even when the name matched no actor.
		currentActor=name;
    }

    IEnumerator StopTextBoxAnimation()
    {
        yield return new WaitForSeconds(0.05f);
        _menuManager.PlayStopSingleAnimaton(_storyManager._textBox.GetComponent<Animator>());
    }
	
	//setuj akora, propusti sub actor za BG ali ga ne set-uj
	public void SetActor(Line _line)
    {
		try
        {
			if(dicActors.ContainsKey(_line.actor))
			{
				ShowActor(_line.actor);

			//svaki put kada se aktivira glumac mora da se setuje actorTage!!!
				bool hasActorTag=false;
				// A line that carries a SetActorTag action skips BackgroundSet here, because
				// ActionManager's SetActorTag case sets the new tag and then calls BackgroundSet
				// itself. Calling it here would move the background by the old tag.
				foreach(ActionStory action in _line.actions)
				{
					if(action.function=="SetActorTag")
					{
						hasActorTag=true;
						break;
					}
				}

				if(!hasActorTag)
				{
					BackgroundSet(_line.actor);
				}

                //set emotion!

                if (!_line.actor.Contains("Narator"))
                {
                    // Narrator actors get no emotion. For others, the ActorDecorator sets it if
                    // there is one. If not, the sprite goes on the child "emotion" image, which is
                    // hidden when no sprite exists for that emotion.
                    if (dicActors[_line.actor].GetComponent<ActorDecorator>() != null)
                    {
                        dicActors[_line.actor].GetComponent<ActorDecorator>().SetEmotion(_line.emotion.ToString());
                    }
                    else
                    {
                        Sprite spr = GlobalVariables.GetSpriteEmotion(_line.emotion.ToString(), GlobalVariables.storyBook.dicActorsData[_line.actor]);
                        if (spr)
                        {
                            dicActors[_line.actor].transform.FindChild("emotion").GetComponent<UnityEngine.UI.Image>().enabled = true;
                            dicActors[_line.actor].transform.FindChild("emotion").GetComponent<UnityEngine.UI.Image>().sprite = spr;
                        }
                        else
                        {
                            dicActors[_line.actor].transform.FindChild("emotion").GetComponent<UnityEngine.UI.Image>().enabled = false;
                        }
                    }

                    // While the remove-ads flag is false, the native ad is shown for non-narrator,
                    // non-phone actors and hidden for phone or narrator actors. While it is true,
                    // neither call is made.
                    if (ZenvirixAndroidInApps.STATUS_REMOVEADS == false && _line.actor.Contains("Phone") == false)
                    {
                        nativeAdDecorator.ShowActorNativeAd();
                    }
                }

                if (ZenvirixAndroidInApps.STATUS_REMOVEADS == false)
                {
                    if (_line.actor.Contains("Phone") || _line.actor.Contains("Narator"))
                    {
                        nativeAdDecorator.HideActorNativeAd();
                    }
                }
			}
            else
            {
				Debug.LogError("Ne postoji actor : -"+_line.actor+"-");
			}
		}
        catch
        {
			Debug.LogError("GLUMAC GRESAN: "+_line.actor);
		}
	}
	
	//vrati glumca na zahtev lud covece
	public GameObject GetActor(string name){
		if(dicActors.ContainsKey(name))
			return dicActors[name];
		else
			return null;
	}
	
	//vrati trenutnog glumca!!
	public GameObject GetCurrentActor(){
		return GetActor(currentActor);
	}
	
	//BACKGOUND kontrola da bi se pomerio bg
	public void BackgroundSet(string name){

		// Throws for an unregistered name. A trigger fires only when layer 0 is not already in the
		// target state, so a repeat call does not queue it again. Any other tag logs an error and
		// leaves the background where it is.
		switch(dicActors[name].gameObject.tag)
		{
			case "Center":
			if(!anim_background.GetCurrentAnimatorStateInfo(0).IsName("Center")){
			anim_background.SetTrigger("goCenter");
			}
			break;
			case "Left":
			if(!anim_background.GetCurrentAnimatorStateInfo(0).IsName("CenterToLeft")){
			anim_background.SetTrigger("goLeftCenter");
			}
			break;
			case "Right":
			if(!anim_background.GetCurrentAnimatorStateInfo(0).IsName("CenterToRight")){
			anim_background.SetTrigger("goRightCenter");
			}
			break;
			default:
			Debug.LogError("BackgroundSet - invalid TAG : "+name);
			break;
		}
	}

	#region - Priprema stvari
	
	//promeni oblecu senderu
	public void ChangeClothes(string typeClothe, string actorName)
	{
        Debug.Log("ACTOR MANAGER CHANGE CLOTHES!");

        // With an ActorDecorator, the type is stored and passed on without a sprite check.
        // Otherwise the sprite is named actorName_typeClothe, for example "Ana_Elegant", and taken
        // from "Texture/other_texture2" for "Elegant" or from girl_texture for anything else. The
        // type is stored only if that sprite exists. For "Me", SetMyClothes runs in both paths
        // even when no sprite was found.
        if (dicActors[actorName].GetComponent<ActorDecorator>() != null)
        {
            GlobalVariables.storyBook.dicActorsData[actorName].clothes = typeClothe;
            if (actorName == "Me")
            {
                GlobalVariables.SetMyClothes(typeClothe);
            }
            dicActors[actorName].GetComponent<ActorDecorator>().ChangeClothes(typeClothe);
        }
        else
        {
            string textureName = "Texture/girl_texture";
            if (typeClothe == "Elegant")
            {
                textureName = "Texture/other_texture2";
            }

            Sprite spr = GlobalVariables.GetSpriteByName(actorName + "_" + typeClothe, textureName);
            if (spr != null)
            {
                GlobalVariables.storyBook.dicActorsData[actorName].clothes = typeClothe;
                dicActors[actorName].transform.FindChild("Telo").GetComponent<UnityEngine.UI.Image>().sprite = spr;
            }
            else
            {
                Debug.LogError("Ne postoji tip odece : " + typeClothe);
            }
            if (actorName == "Me")
            {
                GlobalVariables.SetMyClothes(typeClothe);
            }
        }
	}
	
	//promeni frizuru senderu
	public void ChangeHairStyle(string typeHair, string actorName)
	{
		Debug.Log("Menjam hairstyle, promeniti sprite : "+typeHair);

        // Actors with an ActorDecorator return early. The sprite path needs both the HairBack and
        // the HairFront sprite for this type before any child is changed.
        if (dicActors[actorName].GetComponent<ActorDecorator>() != null)
        {
            GlobalVariables.storyBook.dicActorsData[actorName].hair = typeHair;
            if (actorName == "Me")
            {
                GlobalVariables.SetMyHairstyle(typeHair);
            }
            dicActors[actorName].GetComponent<ActorDecorator>().ChangeHairStyle(typeHair);
            return;
        }

        Sprite sprKosaIza = GlobalVariables.GetSpriteByName(actorName + "_HairBack_" + typeHair, "Texture/girl_texture");
        Sprite sprKosaIspred = GlobalVariables.GetSpriteByName(actorName + "_HairFront_" + typeHair, "Texture/girl_texture");
        if ((sprKosaIza != null) && (sprKosaIspred != null))
        {
            GlobalVariables.storyBook.dicActorsData[actorName].hair = typeHair;
            Transform csKosa;
            // Only the child whose name equals typeHair keeps its image enabled, so a type that
            // has sprites but no child of that name hides all hair images.
            foreach (Transform ci_kosa in dicActors[actorName].transform.FindChild("Kosa_Iza"))
            {
                if (ci_kosa.name == typeHair)
                {
                    ci_kosa.GetComponent<UnityEngine.UI.Image>().enabled = true;
                }
                else
                {
                    ci_kosa.GetComponent<UnityEngine.UI.Image>().enabled = false;
                }
            }
            csKosa = dicActors[actorName].transform.FindChild("Kosa_Ispred");
            foreach (Transform ci_kosa in csKosa)
            {
                if (ci_kosa.name == typeHair)
                {
                    ci_kosa.GetComponent<UnityEngine.UI.Image>().enabled = true;
                }
                else
                {
                    ci_kosa.GetComponent<UnityEngine.UI.Image>().enabled = false;
                }
            }
        }
        else
        {
            Debug.LogError("Ne postoji tip frizure : " + typeHair);
        }
        // Only the player's hairstyle is stored, even when no sprite was found.
        if (actorName == "Me")
        {
            GlobalVariables.SetMyHairstyle(typeHair);
        }
	}
	#endregion


	//trigerovanje nove aimacije za aktera!
	public void AnimationActor(Transform currActor)
	{
		// A branch matches on both the animation name and the actor's object name, and the first
		// match wins. strAnimActor is reset to "none" after every branch, including the error
		// branch, so each request is handled once.
		if(GlobalVariables.strAnimActor!="none")
		{
			Debug.Log("+++++++++++Pustamo animaciju : "+GlobalVariables.strAnimActor);
		
			if(GlobalVariables.strAnimActor=="Clock" && currActor.name=="Actor_Narator_Clock"){
				_menuManager.PlayOpenSingleAnimaton(currActor.FindChild("HolderTexBox/Image/Shadow/Clock").GetComponent<Animator>());
			}else
			if(GlobalVariables.strAnimActor=="Phone" && currActor.name.Contains("Phone")){
				_menuManager.PlayOpenSingleAnimaton(currActor.FindChild("Phone").GetComponent<Animator>());
			}else
			if(GlobalVariables.strAnimActor=="PhoneStop" && currActor.name.Contains("Phone")){
				AnimationActorStop(currActor);
			}else
			if(GlobalVariables.strAnimActor=="SelfCloud"){
				_menuManager.PlayOpenSingleAnimaton(currActor.FindChild("HolderTexBox/Cloud").GetComponent<Animator>());
			}else
			if(GlobalVariables.strAnimActor=="SelfCloudStop"){
				_menuManager.PlayStopSingleAnimaton(currActor.FindChild("HolderTexBox/Cloud").GetComponent<Animator>());
			}else
			if(GlobalVariables.strAnimActor=="SchoolBell" && currActor.name=="Actor_Narator_SchoolBell"){
				_menuManager.PlayOpenSingleAnimaton(currActor.FindChild("HolderTexBox/Image/Shadow").GetComponent<Animator>());
			}else
			if(GlobalVariables.strAnimActor=="Money" && currActor.name=="Actor_Ana"){
				// Stopping before Play restarts the particles even while they are still playing.
				currActor.FindChild("Money").GetComponent<ParticleSystem>().Stop();
				currActor.FindChild("Money").GetComponent<ParticleSystem>().Play();
			}else{
				Debug.LogError("Neodgovarajuci format funkcije : "+GlobalVariables.strAnimActor+" - za Glumca: "+currActor.name);
			}
			GlobalVariables.strAnimActor="none";
		}
		else{
			Debug.Log("Neman dodatnih animacija.");
		}
	}
	//setuj animaciuj trenutnog actora
	public void AnimationActorCurrActor()
	{
		// Throws NullReferenceException when no current actor is registered.
		AnimationActor(GetCurrentActor().transform);
	}

	void AnimationActorStop(Transform currActor)
	{
		// Matches only by object name. Actors outside these cases are left alone, and the cloud is
		// stopped only for the four listed actors.
		if(currActor.name=="Actor_Narator_Clock")
			_menuManager.PlayStopSingleAnimaton(currActor.FindChild("HolderTexBox/Image/Shadow/Clock").GetComponent<Animator>());
		else
		if(currActor.name.Contains("Phone"))
			_menuManager.PlayStopSingleAnimaton(currActor.FindChild("Phone").GetComponent<Animator>());
		else
		if(currActor.name=="Actor_Me" || currActor.name=="Actor_Hugo" || currActor.name=="Actor_Ana" || currActor.name=="Actor_Catherine")
			_menuManager.PlayStopSingleAnimaton(currActor.FindChild("HolderTexBox/Cloud").GetComponent<Animator>());
		else
		if(currActor.name=="Actor_Narator_SchoolBell")
			_menuManager.PlayStopSingleAnimaton(currActor.FindChild("HolderTexBox/Image/Shadow").GetComponent<Animator>());
	}

	//nova animacija mikrofona
	public void AnimationNaratorSet(bool isPlay)
	{
		// Acts only when the current actor key is exactly "Narator". Any other current actor is
		// ignored.
		if(currentActor=="Narator")
        {
			//treptanje mikrofon//istog u boji sa pozadinom
			Animator animMicNarator=GetCurrentActor().transform.FindChild("HolderTexBox/Image/Shadow/Mic").GetComponent<Animator>();
			if(isPlay){
				_menuManager.PlayOpenSingleAnimaton(animMicNarator);
			}
            else
            {
				_menuManager.PlayStopSingleAnimaton(animMicNarator);
			}
		}
    }

	public void ClockSet(int h, int min)
	{
		// The current actor must have the clock at HolderTexBox/Image/Shadow/Clock with "mala" and
		// "velika" children, or FindChild returns null and the lookups throw.
		Transform currActor=GetCurrentActor().transform;
		Transform clockImage=currActor.FindChild("HolderTexBox/Image/Shadow/Clock");
		RectTransform hand=clockImage.FindChild("mala").GetComponent<RectTransform>();
		// The hour hand turns 30° per hour plus the fraction from the minutes, and the minute hand
		// 6° per minute. 3:30 gives -105° and -180°. Negative z turns clockwise, and each hand is
		// set to its angle, whatever time it showed before.
		hand.localEulerAngles=new Vector3(0,0,-30*(h+(min/60.0f)));
		hand=clockImage.FindChild("velika").GetComponent<RectTransform>();
		hand.localEulerAngles=new Vector3(0,0,-6*min);
	}

    public void SetSkin(string skinIndex, string actorName)
    {
        Debug.Log("ACTOR MANAGER CHANGE SKIN!");
        // Only actors with an ActorDecorator change skin. int.Parse throws on an index that is not
        // numeric.
        if (dicActors[actorName].GetComponent<ActorDecorator>() != null)
        {
            dicActors[actorName].GetComponent<ActorDecorator>().SetSkin(int.Parse(skinIndex));
            Debug.Log("ActorManager SKIN CHANGED!");
        }
    }
}
