/*
 * StoryBook owns chapters, which hold scenes, which hold story items, plus actor data keyed by
 * name. Chapter, scene, item and line indices, together with an answer index, form a reading
 * cursor. GetCurrent methods resolve the cursor from the top down and return null when any level
 * runs out, while GetNext methods advance one level and reset the levels below it. A Choices item
 * plays its question first, then after SetAnswer the lines of the chosen response.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Linq;

// scena u story
public class StoryScene 
{
	public string nameChapter;
	
	public string nameScene;

	public int numOfCharacter;	
	public List<StoryItem> listStoryItems ;
	public string sceneBackground;
	
	public StoryScene()
	{
		nameChapter = "0";
		nameScene = "scene";
		numOfCharacter = 1;
		listStoryItems = new List<StoryItem>();
		sceneBackground = "Bg1";
	}

}

public class StoryChapter
{
	public List<StoryScene> listStoryScene ;
	public string name ;
	public GlobalEnum.ChapterStatus state ;
	public int secondsToUnlock ;//posle koliko vremena se kljuca otkljuca (za chapter koji nisu dostupni )
	
	public StoryChapter()
	{
		listStoryScene = new List<StoryScene>();
		name = "0";
		state = GlobalEnum.ChapterStatus.Lock;
		secondsToUnlock = 0;
	}
}

public class StoryBook 
{
	public List<StoryChapter> listChapter;
	public Dictionary<string, ActorData> dicActorsData;
	private int currentChapter;
	private int currentScene;
	private int currentStoryItem;
	private int currentLine;
	private int currentAnswerIndex = -1; //ovaj broj određuje ciji je u listi storyItem-a je Response

	public StoryBook()
	{
		listChapter = new List<StoryChapter>();
		dicActorsData = new Dictionary<string, ActorData>();
		currentScene = 0;
	}

	public GlobalEnum.StoryItemType GetCurrentType(){
		StoryItem tempStoryItem = GetCurrentStoryItem();
		if(tempStoryItem != null){
			// A Choices item that already has a selected answer reports Response, so callers treat
			// it as playing response lines rather than the question.
			if(tempStoryItem.type == GlobalEnum.StoryItemType.Choices && ((Choices)tempStoryItem).GetAnswerSelected() != null){
				return GlobalEnum.StoryItemType.Response;
			}else{
				return GetCurrentStoryItem().type;
			}
		}else{
			return GlobalEnum.StoryItemType.TheEnd;
		}
	}

	//Prelaz izmedju Chaptera
	public StoryChapter GetCurrentChapter(){
		// A chapter index past the end yields null. GetCurrentScene, GetCurrentStoryItem and
		// GetCurrentLine pass that null on, so a null from them also covers the end of the book.
		if(currentChapter < listChapter.Count){
			return listChapter[currentChapter];
		}else{
			Debug.LogError("currentChapter < listChapter.Count");
			return null;
		}
	}

	public StoryChapter GetNextChapter() {
		Debug.Log("IM THE SCENE RESET!");
		// The lower-level indices are reset before advancing, so the new chapter starts at its
		// first scene, item and line.
		currentLine = 0;
		currentStoryItem = 0;
		currentAnswerIndex = -1;
		currentScene = 0;
		currentChapter++;
		return GetCurrentChapter();
	}
	
	public StoryScene GetCurrentScene()
	{
		StoryChapter tempChapter = GetCurrentChapter();
		if(tempChapter != null){
			if(currentScene < tempChapter.listStoryScene.Count){
				return tempChapter.listStoryScene[currentScene];
			}else{
				Debug.LogError("currentScene >= listStoryScene.Count");
				return null;
			}
		}else{
			return null;
		}
	}

	public StoryScene GetNextScene()
	{
		currentLine = 0;
		currentStoryItem = 0;
		currentAnswerIndex = -1;
		currentScene = GlobalVariables.GetNextScene();
		SetCurrentScene (currentScene);
		return GetCurrentScene();
	}
	
	public StoryItem GetCurrentStoryItem()
	{
		StoryScene tempScene = GetCurrentScene();
		if(tempScene != null){
			if(currentStoryItem < tempScene.listStoryItems.Count){
				return tempScene.listStoryItems[currentStoryItem];
			}else{
				Debug.Log("currentStoryItem >= tempScene.listStoryItems.Count");
				return null;
			}
		}else{
			return null;
		}
	}

	public StoryItem GetNextStoryItem(){
		currentLine = 0;
		currentStoryItem++;
		currentAnswerIndex = -1;
		return GetCurrentStoryItem();
	}

	public List<Answer> GetListAnswer(){
		// These helpers assume the current item is a Choices. Another item type throws
		// InvalidCastException, and a missing item throws NullReferenceException.
		return ((Choices)GetCurrentStoryItem()).listAnswers;
	}

	public Line GetCurrentQuestion(){
		return ((Choices)GetCurrentStoryItem()).GetQuestion();
	}

	//Line
	public Line GetCurrentLine(){
		Debug.Log("currentStoryItem: " + currentStoryItem);
		Debug.Log("currentLine: " + currentLine);
		StoryItem tempStoryItem = GetCurrentStoryItem();
		if(tempStoryItem != null){
			// Any item that is not a Choices is cast to StoryLine, so it must be a StoryLine,
			// Narator or Response instance.
			if(tempStoryItem.type != GlobalEnum.StoryItemType.Choices)
			{
				if(tempStoryItem.type != GlobalEnum.StoryItemType.Response){
					// Moving past a response clears the answer index, so a later Choices does not
					// pick up a stale selection through GetAnswerSelected.
					GlobalVariables.storyBook.SetCurrentAnswerIndex(-1);
				}
				if(currentLine < ((StoryLine)tempStoryItem).listLines.Count){
					return ((StoryLine)tempStoryItem).listLines[currentLine];
				}
			}
			else
			{
				if(((Choices)tempStoryItem).GetAnswerSelected() != null)
				{
					if(currentLine < ((Choices)tempStoryItem).GetResponse().listLines.Count){
						return ((Choices)tempStoryItem).GetResponse().listLines[currentLine];
					}
				}
				else
				{
					if(currentLine == 0)
					{
						return ((Choices)tempStoryItem).GetQuestion();
					}
				}
			}
		}
		return null;

	}

	public Line GetNextLine(){
		// The line index advances before reading, so a null result means the current item has no
		// line at the new index.
		currentLine ++;
		return GetCurrentLine();
	}

	//Actors Data
	public ActorData GetActorData(string name)
	{
		if(dicActorsData.ContainsKey(name)){
			return dicActorsData[name];
		}else{
			return null;
		}
	}
		
	//Getters
	public int GetCurrentNumOfChapter()
	{
		// Only an index strictly greater than the chapter count triggers ResetStory. An index
		// equal to the count, one past the last chapter, is returned unchanged.
		if(currentChapter > listChapter.Count){
			Debug.Log("IM RESETING STORY!");
			GlobalVariables.ResetStory();
		}
		return currentChapter;
	}

	public int GetCurrentNumOfScene(){ 
		return currentScene;
	}
	
	public int GetCurrentNumOfStoryItem(){
		return currentStoryItem;
	}

	public int GetCurrentNumOfLine(){
		return currentLine;
	}

	public int GetCurrentAnswerIndex(){
		return currentAnswerIndex;
	}

	//Setters
	public void SetChapterUnlock(StoryChapter data)
	{
		int index = listChapter.IndexOf(data);
		// IndexOf returns -1 for an unknown chapter, and the > 0 test also skips index 0, so this
		// method never unlocks the first chapter.
		if(index > 0)
		{
			SetChapterUnlockAtIndex(index);
		}
	}

	public void SetChapterFreeToUnlock(int index){
		GlobalEnum.ChapterStatus status = GlobalEnum.ChapterStatus.FreeToUnlock;
		// Only a chapter in the Lock state moves to FreeToUnlock. The new state is set on the
		// chapter and also saved through GlobalVariables.
		if(index < listChapter.Count && listChapter[index].state == GlobalEnum.ChapterStatus.Lock){
			listChapter[index].state = status;
			GlobalVariables.SetChapterStatus(index, status);
		}
	}

	public void SetChapterUnlockAtIndex(int index)
	{
		SetChapterStatus(index, GlobalEnum.ChapterStatus.Unlock);
	}
	
	private void SetChapterStatus(int index, GlobalEnum.ChapterStatus status)
	{
		if(index < listChapter.Count)
		{
			listChapter[index].state = status;
			GlobalVariables.SetChapterStatus(index, status);
		}
	}

	public void SetCurrentChapter(int current){
		currentChapter = current;
	}

	public void SetCurrentScene(int current){
		currentScene = current;
	}

	public void SetCurrentStoryItem(int current){
		currentStoryItem = current;
	}
		
	public void SetCurrentLine(int current){
		currentLine =  current;
	}

	public void SetCurrentAnswerIndex(int current){
		currentAnswerIndex = current;
	}

	public List<ActionStory> SetAnswer(int index){
		// Resets currentLine so the response plays from its first line. Stores the index so
		// GetAnswerSelected can restore the choice later, then returns the chosen answer's
		// actions.
		currentLine = 0;
		currentAnswerIndex = index;
		((Choices)GetCurrentStoryItem()).SetAnswer(index);
		return ((Choices)GetCurrentStoryItem()).GetAnswerSelected().actions;
	}

	//PARSER
	public void ReadCurrentScene()
	{
		StoryScene tempScene = GetCurrentScene();
		if(tempScene != null){
			// The parser loads items one scene at a time. Once the cursor is past the end of the
			// story, nothing is read.
			Parser.ReadXMLScene(tempScene);
		}else{
			Debug.LogError("THE END OF STORY!!!!");
		}
	}

	//My SRTORY CONTROLS
	/// <summary>
	/// When change language, list need to be clear to be again fill with proper language text
	/// </summary>
	//AplicationOptionController.cs
	public void ClearAllStoryItems(){
		foreach(StoryChapter chapter in listChapter){
			foreach(StoryScene scene in chapter.listStoryScene){
				scene.listStoryItems.Clear();
			}
		}
	}
}

public class ActorData
{
	public string name;
	public string texture;
	public GlobalEnum.ActorEmotion emotion;
	public string clothes;
	public string hair;
	
	public ActorData()
	{
		name = "Me";
		texture = "actor_0";
		emotion = GlobalEnum.ActorEmotion.Neutral;
		clothes = "Default";
		hair = "Straight";
	}
	
	public ActorData(string name, string texture)
	{
		this.name = name;
		this.texture = texture;
		emotion = GlobalEnum.ActorEmotion.Neutral;
		clothes = "Default";
		hair = "Straight";
	}
}
