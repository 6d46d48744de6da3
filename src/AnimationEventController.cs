/*
 * Routes scene changes and text box placement for the object it sits on. Start gets StoryManager
 * and ActorManager only outside MainMenu, EndMenu and the dress-up scenes, so there they stay
 * null. GoToNextScene picks the target from the loaded scene name and GlobalVariables.isNextScene.
 * The two Actor methods move the story text box to this object's transform, depending on the
 * object's name.
 */
using UnityEngine;

public class AnimationEventController : MonoBehaviour 
{
	ScenaControler _scenaControler;
	StoryManager _storyManager;
	ActorManager _actorManager;

	// Use this for initialization
	void Start () {
		_scenaControler=GameObject.Find("Canvas").GetComponent<ScenaControler>();
        if (Application.loadedLevelName != "MainMenu" && Application.loadedLevelName.Contains("EndMenu") == false && Application.loadedLevelName != "DressUp" && Application.loadedLevelName != "DressUpSwimsuit")
        {
            _storyManager = GameObject.Find("Aplikacija").GetComponent<StoryManager>();
            _actorManager = GameObject.Find("Aplikacija").GetComponent<ActorManager>();
        }
	}
	
	//fade in poziv da se ucita sledeca scena
	public void GoToNextScene(){
        // A dress-up scene always loads "scene_0". Elsewhere, isNextScene 2 goes to the end menu
        // and 1 goes to the next scene. Any other value goes home, unless a dress-up flag is set,
        // in which case nothing happens here. MainMenu goes to the game instead.
        if (Application.loadedLevelName.Contains("DressUp"))
        {
            Application.LoadLevel("scene_0");
        }
        else 
        {
		    if(GlobalVariables.isNextScene==2)
		    {
			    _scenaControler.GoToEndMenuAfterAnim();
		    }
		    else if(GlobalVariables.isNextScene==1)
		    {
			    _scenaControler.GoToNextSceneAfterAnima();
		    }
		    else
            {
                if (_scenaControler.goToDressUp == true)
                {
                }
                else if(_scenaControler.goToDressUpSwimsuit == true)
                {

                }
                else
                {
                    Debug.Log("GO HOME!");
                    if (Application.loadedLevelName != "MainMenu")
                    {
                        _scenaControler.GoToHomeAfterAnim();
                    }
                    else if (Application.loadedLevelName == "MainMenu")
                    {
                        _scenaControler.GoToGameAfterAnimation();
                    }
                }
		    }
        }
	}
	
	//ovde dugme da se osvezi i da se setuje sledeci box sa tekstom
	public void ActorFinishLeftToRigh(){
		// Skips the object named "Choiceser". Left-to-right places the text box only for
		// "Actor_Me", and right-to-left for every actor except "Actor_Me" and
		// "Actor_Narator_Phone".
		Transform currActor=this.gameObject.transform;
		if(currActor!=null)
		if(this.gameObject.name!="Choiceser")
		{
			if(currActor.name=="Actor_Me")
			{
				_storyManager._textBox.SetPosition(currActor);
			}
			else{
				Debug.Log("-+-"+currActor.name+" izlazi sa scene");
			}
		}
	}
    
	//ovde dugme da se osvezi i da se setuje sledeci box sa tekstom
	public void ActorFinishRightToLeft(){
		
		Transform currActor=this.gameObject.transform;
		if(currActor!=null)
		if(this.gameObject.name!="Choiceser"){
			if(currActor.name!="Actor_Me"&&currActor.name!="Actor_Narator_Phone"){
				_storyManager._textBox.SetPosition(currActor);
			}
			else{
				Debug.Log("-+-"+currActor.name+" izlazi sa scene");
			}
		}
	}
}
