/*
 * Builds the story model from XML text assets under Resources. ReadXMLBook reads the book file,
 * filling GlobalVariables.storyBook with chapters, their scene headers and actors. ReadXMLScene
 * later fills one scene's story items from a per-chapter, per-language file. The item builders
 * share static fields that ReadXMLScene resets: sceneName, storyItemNum and a word counter. Each
 * item's first line or question gets an analytics action tagged with scene and item number.
 * Because that state is static, one scene must finish parsing before the next one starts.
 */
using System.Xml.Linq;

using UnityEngine;

public class Parser
{
	/// <summary>
	/// Counts the items added to the current scene and serves as the item number in analytics tags.
	/// </summary>
	static private int storyItemNum = 0;
	
	
	
	static int test_sceneNumWord = 0;
	static string sceneName = string.Empty;
	
	
	/// <summary>
	/// The actor and emotion attributes are required; an unknown emotion name casts to 8, outside
	/// ActorEmotion. The optional action attribute holds '#'-separated entries, and each one
	/// becomes one ActionStory.
	/// </summary>
	static Line GetLine(XElement xmlLine)
	{
		Line l = new Line();
		
		l.actor = xmlLine.Attribute("actor").Value;
		l.textLine = xmlLine.Value;
		l.emotion = (GlobalEnum.ActorEmotion) GlobalEnum.GetEnumType( xmlLine.Attribute("emotion").Value , typeof(GlobalEnum.ActorEmotion) );
			
		if ( xmlLine.Attribute("action") != null ) 
		{
			string actions = xmlLine.Attribute("action").Value;
				
			string[] a = actions.Split('#');
			foreach(string s in a)
			{
				ActionStory action = new ActionStory();
				action.SetAction(s);
				l.actions.Add(action);
			}
		}
		
		
		
		// Strips filler words, markers and some character names only to count words. textLine
		// itself is not changed, and the count only feeds the total logged at the end of
		// ReadXMLScene.
		string[] split = l.textLine.Replace(" a "," ").Replace(" the ", " "). Replace(" -", string.Empty).Replace("... ", string.Empty).Replace(" ...", string.Empty).Replace(" ****", string.Empty).Replace("**** ", string.Empty).Replace("##", string.Empty).Replace("#", string.Empty).Replace("  ", " "). Replace(" Anna's" , string.Empty).Replace(" Anna", string.Empty).Replace(" Steven's", string.Empty).Replace(" Steven", string.Empty).Replace(" Michael's", string.Empty).Replace(" Michael", string.Empty).Split(' ');
		
		
		
		test_sceneNumWord += split.Length;
		
		return l;
	}
	
	
	
	
	static Answer GetAnswer(XElement xmlAnswer)
	{
		Answer a = new Answer();
		
		a.tex = xmlAnswer.Attribute("tex").Value;
        // GetChoices later checks this id against the parsed response list.
        a.idResponse = int.Parse(xmlAnswer.Attribute("idResponse").Value);
		a.textAnswer = xmlAnswer.Value;
		
        if (xmlAnswer.Attribute("action") != null)
        {
            string actions = xmlAnswer.Attribute("action").Value;

            string[] strActions = actions.Split('#');

            foreach(string s in strActions)
            {
                ActionStory action = new ActionStory();
                action.SetAction(s);
                a.actions.Add(action);
            }

        }

		
		return a;
	}
	
	
	static Response GetResponse(XElement xmlResponse)
	{
		Response r = new Response();
		r.index = int.Parse( xmlResponse.Attribute("index").Value );
		

        foreach (XElement line in xmlResponse.Elements("line"))
		{
			Line l = GetLine(line);
			
			r.listLines.Add(l);
		}
		
		return r;
	}
	
	

	
	static Narator GetNarator(XElement xmlNarator)
	{
		Narator n = new Narator();
		bool flag = true;
		
        foreach (XElement line in xmlNarator.Elements("line"))
		{
			Line l = GetLine(line);
			
			n.listLines.Add(l);
			
			// Only the first line carries the analytics action, tagged with the current sceneName
			// and storyItemNum. A narrator with no lines gets no tag.
			if ( flag )
			{
				ActionStory a = new ActionStory();
				a.SetAction("AnalitcStoryItem_"+sceneName+"_"+ storyItemNum.ToString());

				l.actions.Add(a);
				
				flag = false;
			}
		}
		
		Debug.Log("\t+ Finished Narator + " + n.listLines.Count);
		return n;
	}
	
	static StoryLine GetStoryLine(XElement xmlStoryLine)
	{
		StoryLine s = new StoryLine();
		bool flagAnalitic = true;
		         
        foreach (XElement line in xmlStoryLine.Elements("line"))
		{
			Line l = GetLine(line);
			
			s.listLines.Add(l);
			
			// Same first-line analytics rule as GetNarator.
			if ( flagAnalitic )
			{
				ActionStory a = new ActionStory();
				a.SetAction("AnalitcStoryItem_"+sceneName+"_"+ storyItemNum.ToString());
				
				l.actions.Add(a);
				flagAnalitic = false;
			}
		}
		
		Debug.Log("\t+ Finished StoryLine + " + s.listLines.Count);
		return s;
	}
	
	static Choices GetChoices(XElement xmlChoices)
	{
		Choices c = new Choices();
		
		// The question element is required, and the item's analytics tag goes on the question
		// line.
		XElement xmlQuestion = xmlChoices.Element("question");
		c.question = GetLine(xmlQuestion);
		
		
		ActionStory action = new ActionStory();
		action.SetAction("AnalitcStoryItem_"+sceneName+"_"+ storyItemNum.ToString() );
		
		
		c.question.actions.Add(action);
		
		
		          
        // Responses come from nested storyItem elements and are parsed before the answers, so each
        // idResponse can be range-checked. An out-of-range answer is logged but still kept.
        foreach (XElement response in xmlChoices.Elements("storyItem"))
		{
			Response r = GetResponse(response);
			c.listResponses.Add(r);
		}
		
		
		          
        foreach (XElement answer in xmlChoices.Elements("answer"))
		{
			Answer a = GetAnswer(answer);
			c.listAnswers.Add(a);
			
			if ( a.idResponse < 0 || a.idResponse >= c.listResponses.Count )
			{
				Debug.LogError("Ne postoji responese: " + a.idResponse);
			}
		}
		
		Debug.Log("\t+ Finished Choices + " + c.listAnswers.Count + " : " + c.listResponses.Count );
		return c;
	}
	
	
	
	#region READ XML PUBLIC
	
	/// <summary>
	/// GlobalVariables.storyBook and actorNames must already exist; SetStoryBook creates them just
	/// before this call. Only chapter and scene headers are read here, so scenes have no story
	/// items until ReadXMLScene fills them.
	/// </summary>
	static public void ReadXMLBook()
	{
		
		TextAsset xmlFile = (TextAsset)Resources.Load ("XML/StoryBook");
		XElement xdoc = XElement.Parse(xmlFile.ToString());
		
		
		foreach (XElement xeChapter in xdoc.Elements("chapter"))
		{
			StoryChapter tempChapter = new StoryChapter();
			
			tempChapter.name = xeChapter.Attribute("name").Value;
			
			// The time and state attributes are required; an unknown state name casts to 4,
			// outside ChapterStatus.
			tempChapter.secondsToUnlock = int.Parse( xeChapter.Attribute("time").Value );
			
			tempChapter.state = (GlobalEnum.ChapterStatus) GlobalEnum.GetEnumType( xeChapter.Attribute("state").Value , typeof(GlobalEnum.ChapterStatus) );
			
			
			
			Debug.Log("XML READ " + tempChapter.name + " STATE " + tempChapter.state);
			
            foreach (XElement xeScene in xeChapter.Elements("scene"))
            {
				StoryScene tempScene = new StoryScene();
				
				tempScene.nameChapter = tempChapter.name;
				tempScene.nameScene = xeScene.Attribute("name").Value;
				tempScene.numOfCharacter = int.Parse( xeScene.Attribute("numOfCharacter").Value );
				
				
				tempScene.sceneBackground = xeScene.Attribute("background").Value;
				
				tempChapter.listStoryScene.Add(tempScene);
				
				
			}
			
			
			
            GlobalVariables.storyBook.listChapter.Add(tempChapter);
        }
		
		
		foreach (XElement xeActor in xdoc.Elements("actor"))
		{
			string actorName = xeActor.Attribute("name").Value;
			string actorTex = xeActor.Attribute("texture").Value;
			
			ActorData tempActor = new ActorData(actorName , actorTex);
			
			// Each actor is stored by name and also listed in actorNames, which ResetStory walks
			// to delete decor prefs.
			GlobalVariables.storyBook.dicActorsData.Add(tempActor.name , tempActor);
			
			GlobalVariables.actorNames.Add(actorName);
			
		}
		
		Debug.Log("+ Finished ReadXMLBook + " + GlobalVariables.storyBook.listChapter.Count + " : " + GlobalVariables.storyBook.dicActorsData.Count);
	}
	
	
	
	static public void ReadXMLScene(StoryScene tempScene)
	{
		// A scene that already has items is left alone, so repeated calls do not duplicate them.
		if ( tempScene.listStoryItems.Count > 0 )
		{
			Debug.LogError("lista je puna " + tempScene.listStoryItems.Count.ToString() );
			return;
		}
		
		#region TEST
		test_sceneNumWord = 0;
		storyItemNum = 0;
		
		sceneName = tempScene.nameScene;
		// Keeps the last one or two characters as the scene number for tags, e.g. scene_4 (7
		// characters) gives 4 and scene_12 gives 12.
		sceneName = sceneName.Length == 7 ? sceneName.Substring(sceneName.Length - 1 ) : sceneName.Substring(sceneName.Length - 2 );
		
		Debug.Log("---------- parsiramo : " + tempScene.nameScene);
		#endregion
		
		
		
		
		// The path is XML/<chapter>/<language>/<scene>, so strMyLanguage must be set first. A
		// missing asset leaves xmlFile null, and the parse line throws.
		string pathScene = tempScene.nameChapter + "/" + GlobalVariables.strMyLanguage + "/" + tempScene.nameScene;
		
		TextAsset xmlFile = (TextAsset)Resources.Load("XML/" + pathScene);
		
		XElement xdoc = XElement.Parse(xmlFile.ToString());
		
		
		foreach (XElement xeStoryItem in xdoc.Elements("storyItem"))
		{
			string nameStoryItem = xeStoryItem.Attribute("type").Value;
			
			GlobalEnum.StoryItemType type = (GlobalEnum.StoryItemType)GlobalEnum.GetEnumType(nameStoryItem , typeof(GlobalEnum.StoryItemType));
			
			StoryItem tempItem = null;
			
			// TheEnd items are skipped without using up a storyItemNum. Response items and unknown
			// names hit default, which logs an error and returns, leaving the scene with the items
			// parsed so far.
			switch (type)
			{
				case GlobalEnum.StoryItemType.Narator:
					tempItem = GetNarator(xeStoryItem);
					break;
				case GlobalEnum.StoryItemType.StoryLine:
					tempItem = GetStoryLine(xeStoryItem);
					break;
				case GlobalEnum.StoryItemType.Choices:
					tempItem = GetChoices(xeStoryItem);
					break;
                case GlobalEnum.StoryItemType.TheEnd:
                    Debug.Log("Preskacemo THE END, sekciju, ipak nam nije potrebna");
                    continue;
				default:
				Debug.LogError("Nije ni jedan od tipova: " + nameStoryItem);
				return;
			}
			
			// A missing or empty condition attribute leaves an empty string, not null.
			string condition = string.Empty;
			
			// chek for contiton
			if ( xeStoryItem.Attribute("condition") != null )
			{
				string strValue = xeStoryItem.Attribute("condition").Value;
				
				if ( strValue != null && !string.IsNullOrEmpty(strValue) )
				{
					condition = strValue;
				}
			}
			
			tempItem.condition = condition;
			
			
			
			
			tempScene.listStoryItems.Add(tempItem);
			
			// The number goes up only after an item is added, so the next item's tags use the next
			// number.
			storyItemNum++;

		}
		
		
		Debug.Log("+ Finished ReadXMLScene + " + tempScene.listStoryItems.Count);
		Debug.Log("----------------------------------------------------------------------");
		Debug.Log("--------------------   " + sceneName + "   ---------------");
		Debug.Log("----------------------------------------------------------------------");
		Debug.Log("+ Num of words = " + test_sceneNumWord);
	}
	
	#endregion
	

}
