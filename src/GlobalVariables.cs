/*
 * Holds the game's shared static state: the loaded story book, player name, language, clothes and
 * hairstyle, all kept in PlayerPrefs. SetStoryBook must run first. It picks the language, creates
 * the story book and actor list, and has Parser.ReadXMLBook fill them. It then either restores the
 * saved position and runs one-time data migrations, or calls ResetStory when there is no saved
 * position. SaveCurrentProgress writes the five position keys that SetStoryBook reads back. The
 * other methods are setters that save at once, chapter-status and next-scene lookups, and sprite
 * and texture loaders over Resources.
 */
using UnityEngine;
using System.Collections.Generic;


public static class GlobalVariables
{
	public static bool isUnlockAll;

    public static bool isAppStarted;
    public static bool isFirstSceneLoaded;
    public static int isNextScene = 0;
	
	public static string strAnimActor;
	
	public static string strMyName ;
	public static string strMyLanguage ;
	public static string strMyClothes;
	public static string strMyHairstyle;
	
	public static StoryBook storyBook;
	
	// svi nadjeni - kontruktorima odradjene actori
	public static List<string> actorNames;
	
	
	public static int semafor = 0;
	public static int semaforLimit = 1;
	
	
	public static int APP_VERSION = 3;
	
	public static float timeForScrollRefresh = 0.5f;
	
	/// <summary>
	/// Order matters: strMyLanguage must be set before any scene is parsed, and storyBook and
	/// actorNames must exist before ReadXMLBook adds to them. Name, clothes and hairstyle come from
	/// prefs or get defaults, whether or not progress was restored.
	/// </summary>
	public static void SetStoryBook()
	{
		// UVEK NA POCETKU PROVERVA ZAKLJUCAN JEZIK
		if ( PlayerPrefs.HasKey("choosenLanguage") )
		{

            strMyLanguage = PlayerPrefs.GetString("choosenLanguage");
		
            // A saved language equal to any of these three is replaced by _usa, and that also
            // overwrites the stored choice.
            if ( strMyLanguage == "_hol" || strMyLanguage == "_el" || strMyLanguage == "_jp" )
            {
                
                SetMyLanguage("_usa");
                
            }			
			
		}
		else
		{			
            SetMyLanguage("_usa");				
		}
				
				
		// Each call starts from an empty book and actor list, so ReadXMLBook's additions are not
		// stacked on earlier ones.
		storyBook = new StoryBook();
		
		actorNames = new List<string>();
		
		
		
		
		Parser.ReadXMLBook();
		
		
		
		// The currentScene key marks saved progress. ResetStory writes it, so once the else branch
		// has run, later launches take this branch.
		if ( PlayerPrefs.HasKey("currentScene") )
		{
			int currentScene = PlayerPrefs.GetInt("currentScene");
			Debug.Log("SCENA IZ PREFSA " + currentScene);
			
			// Restores the position in the order chapter, scene, story item, answer, line. The keys
			// are the ones SaveCurrentProgress writes.
			storyBook.SetCurrentChapter( PlayerPrefs.GetInt("currentChapter") );
			storyBook.SetCurrentScene( currentScene );
			
			storyBook.SetCurrentStoryItem( PlayerPrefs.GetInt("currentStoryItem") );
			
			storyBook.SetCurrentAnswerIndex( PlayerPrefs.GetInt("currentAnswer") );
			
			storyBook.SetCurrentLine( PlayerPrefs.GetInt("currentLine") );
			
			
			// REFACTORING - NOVA VERZIJA
			if ( !PlayerPrefs.HasKey("app_ver") )
			{
				// Upisujemo da je verzija updatovana
				PlayerPrefs.SetInt("app_ver" , APP_VERSION);
				
				// ako je prvo poglavlje, otkljucavamo mu sve
				if ( PlayerPrefs.GetInt("currentChapter") == 1 && APP_VERSION == 2)
				{
					string notifyChapter = "Notify_Time_Chapter_" + storyBook.listChapter[1].name;
					
					// Default - Unlock this chapter!!!
													
					PlayerPrefs.SetString(notifyChapter , "-1");
					
					// Store Last Chapter			
					PlayerPrefs.SetString("LastChapterFinished" , storyBook.listChapter[0].name);
					
				}
				
			}
			else if ( PlayerPrefs.GetInt("app_ver") != APP_VERSION )
			{
				// apdejt verzije
				PlayerPrefs.SetInt("app_ver" , APP_VERSION);
				if ( PlayerPrefs.HasKey("storyWasFinished") 
					&& storyBook.GetCurrentNumOfChapter() == 0
					&& storyBook.GetCurrentNumOfStoryItem() == 0
					&& storyBook.GetCurrentNumOfLine() == 0
					&& APP_VERSION == 3)
				{
					
					// update version, iteriramo kroz prethodna 2 poglavlja i otkljucavamo 2 i 3, a trece ostavljamo time-locked
					string notifyChapter = "Notify_Time_Chapter_" + storyBook.listChapter[1].name;
					
					// Default - Unlock this chapter!!!
					PlayerPrefs.SetString(notifyChapter , "-1");
					
					
					notifyChapter = "Notify_Time_Chapter_" + storyBook.listChapter[2].name;
					
					// Default - Unlock this chapter!!!
					PlayerPrefs.SetString(notifyChapter , "-1");
					
					// Store Last Chapter			
					PlayerPrefs.SetString("LastChapterFinished" , storyBook.listChapter[1].name);
					
					
				}
				
			}
			
			// This runs for a single application ID, and only inside the saved-progress branch.
			// The _dressUpDataVersion marker is set even when no decor key exists, so later
			// launches skip the block.
			if ( ZenvirixCMS.applicationID == "com.Teen.Love.Choices.Story.College.Episode" && !PlayerPrefs.HasKey("_dressUpDataVersion") )
			{
				// Shirts_0 -> Shirts1, Shirts_1 -> Blouses4, Shirts_2 -> Shirts6, Shirts_3 -> Shirts3, Shirts_4 -> Shirts2, Shirts_5 -> Shirts4, Shirts_6 -> Shirts5, Shirts_7 -> Blouses5
				
				string key = "actor_decor_Me";
				
				if ( PlayerPrefs.HasKey( key ) )
				{
					// The decor value holds six '|'-separated fields: torso, clothes, hair, shoes,
					// pants and eye color, in that order. Fewer than six throws on the indexing
					// below. A non-empty field is a category#name pair, and _#_ marks an empty
					// slot.
					string[] decorCode = PlayerPrefs.GetString( key ).Split('|');

					string torso = decorCode[ 0 ];
					string clothes = decorCode[ 1 ];
					string hair = decorCode[ 2 ];
					string shoes = decorCode[ 3 ];
					string pants = decorCode[ 4 ];
					string eyeColor = decorCode[ 5 ];
					
					
					if ( clothes != "_#_" )
					{
						// A clothes value without '#' would throw on index 1. Four independent
						// checks move old Blouses_6/7 and Jackets_6/7 entries into Blouses1, e.g.
						// Jackets#Jackets_6 becomes Blouses1#Blouses1_0. Any other pair is rebuilt
						// unchanged.
						string[] clothesDecorName = clothes.Split('#');
								  
						
						if ( clothesDecorName[0] == "Blouses" && clothesDecorName[1] == "Blouses_6" )
						{
							clothesDecorName[0] = "Blouses1";
							
							clothesDecorName[1] = "Blouses1_2";
						}
						
						if ( clothesDecorName[0] == "Blouses" && clothesDecorName[1] == "Blouses_7" )
						{
							clothesDecorName[0] = "Blouses1";
							
							clothesDecorName[1] = "Blouses1_3";
						}
						
						if ( clothesDecorName[0] == "Jackets" && clothesDecorName[1] == "Jackets_6" )
						{
							
							clothesDecorName[0] = "Blouses1";
							
							clothesDecorName[1] = "Blouses1_0";
						}
						
						if ( clothesDecorName[0] == "Jackets" && clothesDecorName[1] == "Jackets_7" )
						{
							clothesDecorName[0] = "Blouses1";
							
							clothesDecorName[1] = "Blouses1_1";
						}
						
						
						
						clothes = clothesDecorName[0]+"#"+clothesDecorName[1];
						
					}
					
					
					if ( torso != "_#_" )
					{
						// Shirts_1 and Shirts_7 move to Blouses1_4 and Blouses1_5. The other
						// Shirts entries stay in Shirts with new numbers, e.g. Shirts#Shirts_3
						// becomes Shirts#Shirts_2.
						string[] torsoDecorName = torso.Split('#');
								  
						// Each old name is renamed once, as the list above says: Shirts_0 stays
						// Shirts_0 and Shirts_2 becomes Shirts_5.
						if ( torsoDecorName[0] == "Shirts" && torsoDecorName[1] == "Shirts_0" )
						{
							
							torsoDecorName[0] = "Shirts";
							
							torsoDecorName[1] = "Shirts_0";
						}
						
						else if ( torsoDecorName[0] == "Shirts" && torsoDecorName[1] == "Shirts_1" )
						{
							torsoDecorName[0] = "Blouses1";
							
							torsoDecorName[1] = "Blouses1_4";
						}
						
						else if ( torsoDecorName[0] == "Shirts" && torsoDecorName[1] == "Shirts_2" )
						{
							
							torsoDecorName[0] = "Shirts";
							
							torsoDecorName[1] = "Shirts_5";
						}
						
						else if ( torsoDecorName[0] == "Shirts" && torsoDecorName[1] == "Shirts_3" )
						{
							torsoDecorName[0] = "Shirts";
							torsoDecorName[1] = "Shirts_2";
						}
						
						else if ( torsoDecorName[0] == "Shirts" && torsoDecorName[1] == "Shirts_4" )
						{
							torsoDecorName[0] = "Shirts";
							torsoDecorName[1] = "Shirts_1";
						}
						
						else if ( torsoDecorName[0] == "Shirts" && torsoDecorName[1] == "Shirts_5" )
						{
							torsoDecorName[0] = "Shirts";
							torsoDecorName[1] = "Shirts_3";
						}
						
						else if ( torsoDecorName[0] == "Shirts" && torsoDecorName[1] == "Shirts_6" )
						{
							torsoDecorName[0] = "Shirts";
							torsoDecorName[1] = "Shirts_4";
						}
						
						else if ( torsoDecorName[0] == "Shirts" && torsoDecorName[1] == "Shirts_7" )
						{
							torsoDecorName[0] = "Blouses1";
							torsoDecorName[1] = "Blouses1_5";
						}
						
						
						torso = torsoDecorName[0]+"#"+torsoDecorName[1];
						
					}
					// The fields are joined back in their original order, so readers of this key
					// see the same six-field layout.
					string newDecorCode = torso+'|' + clothes + '|' + hair + '|' + shoes + '|' + pants + '|' + eyeColor;
					
					PlayerPrefs.SetString( key ,  newDecorCode );
					
				}
				
				PlayerPrefs.SetInt( "_dressUpDataVersion" ,  1 );
				PlayerPrefs.Save();
				
			}
			
			
			
			
			
			
			// FROM PREF
			for (int i = 0; i < storyBook.listChapter.Count; i++) 
			{
				// A stored countdown above zero makes the chapter FreeToUnlock, and zero or below,
				// including the -1 written by the migrations, unlocks it. Chapters without the key
				// keep the state read from the XML. int.Parse throws on a non-numeric value.
				string chapterName = "Notify_Time_Chapter_" + storyBook.listChapter[i].name;
				if ( PlayerPrefs.HasKey(chapterName) )
				{
					int secondToGo = int.Parse( PlayerPrefs.GetString(chapterName) );
					if ( secondToGo > 0 )
					{
						storyBook.listChapter[i].state = GlobalEnum.ChapterStatus.FreeToUnlock;
					}
					else
					{
						storyBook.listChapter[i].state = GlobalEnum.ChapterStatus.Unlock;
					}
				}	
					
				
			}
			
			
		}
		else
		{
			// reset svih REMA bitno za notification klase
			ResetStory();
		}

		// The defaults go through the setters, so on first run they are also written to prefs.
		if ( PlayerPrefs.HasKey("myname") )
		{
			strMyName = PlayerPrefs.GetString("myname");
		}
		else
		{
			SetMyName("Player");
		}
		
		if ( PlayerPrefs.HasKey("myclothes") )
		{
			strMyClothes = PlayerPrefs.GetString("myclothes");
		}
		else
		{
			SetMyClothes("Default");
		}
		
		if ( PlayerPrefs.HasKey("myhair") )
		{
			strMyHairstyle = PlayerPrefs.GetString("myhair");
		}
		else
		{
			SetMyHairstyle("Straight");
		}
		
		strAnimActor = "none";

	}
	
	
	public static void ResetStory()
	{
		
		// Reset first chapter
		Debug.Log("-----RESET STORY---------");
		storyBook.SetCurrentChapter(0);
		storyBook.SetCurrentScene(0);
		storyBook.SetCurrentStoryItem(0);
		storyBook.SetCurrentAnswerIndex(-1);
		storyBook.SetCurrentLine(0);
		
		
		PlayerPrefs.SetInt("currentChapter" , 0);
		PlayerPrefs.SetInt("currentScene" , 0);
		PlayerPrefs.SetInt("currentStoryItem" , 0);
		PlayerPrefs.SetInt("currentAnswer" , -1);
		PlayerPrefs.SetInt("currentLine" , 0);
		
		
		// Without this, GetNextScene would keep returning a jump target chosen before the reset.
		PlayerPrefs.DeleteKey("NextScene_");
		
		
		// iteriramo sve PREFS datum sa actorDecora
		for (int i = 0; i < actorNames.Count ; i++)
		{
			string keyDecor = "actor_decor_" + actorNames [i];
			string keyDecorSimple = "actor_decor_simple_" + actorNames [i];
			
			if ( PlayerPrefs.HasKey(keyDecor))
			{
				PlayerPrefs.DeleteKey(keyDecor);
			}
			
			if ( PlayerPrefs.HasKey(keyDecorSimple))
			{
				PlayerPrefs.DeleteKey(keyDecorSimple);
			}
			
		}		
		
		// Pozadina SMS poruka
		if ( PlayerPrefs.HasKey("bgTexName"))
		{
			PlayerPrefs.DeleteKey("bgTexName");
		}
		
		
		NotificationLogic.Instance.ResetAllData();
		
		
		// Reset Last Chapter played		
		PlayerPrefs.DeleteKey("LastChapterFinished");
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Writes the five keys that SetStoryBook restores from, and saves immediately.
	/// </summary>
	public static void SaveCurrentProgress()
	{
		PlayerPrefs.SetInt("currentChapter" , storyBook.GetCurrentNumOfChapter());
		PlayerPrefs.SetInt("currentScene" , storyBook.GetCurrentNumOfScene());
		PlayerPrefs.SetInt("currentStoryItem" , storyBook.GetCurrentNumOfStoryItem());
		PlayerPrefs.SetInt("currentAnswer" , storyBook.GetCurrentAnswerIndex());
		PlayerPrefs.SetInt("currentLine" , storyBook.GetCurrentNumOfLine());
		
		PlayerPrefs.Save();
		Debug.Log("- "  + storyBook.GetCurrentNumOfChapter() + "- " +storyBook.GetCurrentNumOfScene() + " - " +  storyBook.GetCurrentNumOfStoryItem() + " - "+ storyBook.GetCurrentNumOfLine());
	}
	
	public static void SetChapterStory(int index)
	{
		// Only a real chapter change is stored; passing the current index does nothing.
		if ( storyBook.GetCurrentNumOfChapter() != index )
		{
			storyBook.SetCurrentChapter(index);
			
			SaveCurrentProgress();	
			
		}
	}
	
	public static void SetChapterStatus(int index , GlobalEnum.ChapterStatus status)
	{
		
		PlayerPrefs.SetInt("ChapterStatus_"+index , (int)status );
		PlayerPrefs.Save();
	}
	
	public static int GetChapterStatus(int index)
	{
		if ( PlayerPrefs.HasKey("ChapterStatus_" + index ) )
		{
			// A missing status returns -1, which differs from every ChapterStatus value (0 to 3).
			return PlayerPrefs.GetInt( "ChapterStatus_" + index );
		}		
		return -1;
	}

	
	/// <summary>
	/// The stored value is the scene suffix; GetNextScene looks it up as scene_ plus this value. It
	/// stays set until ResetStory removes it.
	/// </summary>
	public static void SetNextScene( string toScene )
	{
		PlayerPrefs.SetString("NextScene_" , toScene);
		PlayerPrefs.Save();
		
	}

	
	/// <summary>
	/// With no stored jump, the result is the current scene index plus one, e.g. 2 gives 3. With a
	/// stored jump, it is the index of the scene named scene_&lt;value&gt; in the current chapter.
	/// When no scene has that name, it is listStoryScene.Count, one past the last scene.
	/// </summary>
	public static int GetNextScene()
	{
		int toScene = storyBook.GetCurrentNumOfScene();
		string currentScene = storyBook.GetCurrentScene().nameScene;
	
		if ( PlayerPrefs.HasKey("NextScene_") )
		{
			string scene = PlayerPrefs.GetString("NextScene_");
			
			// proveravamo koju prethodnu scenu zove
			int i = 0;
			foreach( StoryScene s in storyBook.GetCurrentChapter().listStoryScene)
			{
				
				if ( s.nameScene == "scene_" + scene)
				{
					return i;
				}
					
				i++;
			}
			
			return storyBook.GetCurrentChapter().listStoryScene.Count;
		}
	
		return toScene + 1;
	}


	/// <summary>
	/// Looks for a sprite named after the actor with _Phone removed, then _ and the emotion. For
	/// example, actor X_Phone with emotion Joy needs sprite X_Joy under
	/// Resources/Texture/&lt;actor.texture&gt;. The string "null" skips the lookup, and no match
	/// returns null.
	/// </summary>
	public static Sprite GetSpriteEmotion(string nameEmo , ActorData actor)
	{
		if ( nameEmo != "null" )
		{
			
			Sprite[] textures = Resources.LoadAll<Sprite>("Texture/" + actor.texture);
			
			foreach(Sprite r in textures)
			{
				if ( r.name == actor.name.Replace("_Phone" , string.Empty)  + "_" + nameEmo)
				{
	                return r;
                }

            }
        }
		
		// black narator je poseban jer text item ide sa jedan niza na 3 liste, pa u 3 odvojena poglavlja, generise se text 3 puta
		if ( actor.name != "Narator" && actor.name != "Narator_Clock" && !actor.name.Contains("Single") )
		{
			// Misses for Narator, Narator_Clock and any name containing Single return null without
			// logging.
			Debug.LogError("Ne postoji Emo sa imenom: " + actor.name + "_" + nameEmo + " u tex " +  actor.texture);	
		}
		return null;
	}
	
	public static Sprite GetSpriteByName(string name , string pathTexture)
	{
		// Unlike GetSpriteEmotion, the name "null" still logs an error here. Every call loads all
		// sprites at pathTexture again.
		if ( name != "null" )
		{
			Sprite[] textures = Resources.LoadAll<Sprite>(pathTexture);
			
			foreach(Sprite r in textures)
			{
				if ( r.name == name)
				{
	                return r;
                }

            }
        }
				
		Debug.LogError("Ne postoji Sprite sa imenom: " + name + " , u tex : "+ pathTexture);	
		
		return null;
	}
	
	/// <summary>
	/// Runs the same search over an array already loaded, so it makes no Resources call.
	/// </summary>
	public static Sprite GetSpriteFromSpriteArray(Sprite[] sprites, string name)
	{
		
		if ( name != "null" )
		{
			
			foreach(Sprite r in sprites)
			{
				if ( r.name == name)
				{
	                return r;
                }

            }
        }
				
		Debug.LogError("Ne postoji Sprite sa imenom: " + name + " , u zadatoj sliti");	
		
		return null;
	}
	
	
	
	
	/// <summary>
	/// Returns true only while the isAppStarted pref is absent, and that call sets the pref. The
	/// static isAppStarted field is not touched.
	/// </summary>
	public static bool ShowStartLanguage()
	{
		if ( !PlayerPrefs.HasKey("isAppStarted") )
		{
	        PlayerPrefs.SetInt("isAppStarted" , 1);
			PlayerPrefs.Save();
	        return true;
		}
		
		return false;
	}

	
	/// <summary>
	/// Empty input is logged and rejected, leaving the stored name unchanged; the clothes and
	/// hairstyle setters below follow the same rule.
	/// </summary>
	public static void SetMyName(string name)
	{
		if ( name != string.Empty)
		{
			strMyName = name;
			PlayerPrefs.SetString("myname" , name);
			PlayerPrefs.Save();
		}
		else
		{
			Debug.LogError("Invalid Format - prazan string");
		}		
		
	}
	
	public static void SetMyLanguage(string language)
	{
		
		// Acceptance is a substring test on this joined string, so _usa or _fr pass. An unlisted
		// code is logged and the previous language is kept.
		string jezici = "_usa_eng_srb_ru_fr_de_es_pt_tr_br_jp_ar";
		
		if ( jezici.Contains(language) )
		{
			strMyLanguage = language;
			PlayerPrefs.SetString("choosenLanguage" , language);
			PlayerPrefs.Save();
		}
		else
		{
			Debug.LogError("Jezik --" + language + "-- ne postoji u listi jezika!!!");	
		}		
		
	}
	
	public static void SetMyClothes(string clothes)
	{
		if ( clothes != string.Empty)
		{
			strMyClothes = clothes;
			PlayerPrefs.SetString("myclothes" , clothes);
			PlayerPrefs.Save();
		}
		else
		{
			Debug.LogError("Invalid Format - prazan string");
		}		
		
	}
	
	public static void SetMyHairstyle(string hair)
	{
		if ( hair != string.Empty)
		{
			strMyHairstyle = hair;
			PlayerPrefs.SetString("myhair" , hair);
			PlayerPrefs.Save();
		}
		else
		{
			Debug.LogError("Invalid Format - prazan string");
		}		
		
	}
	
	public static string GetDataPath()
	{
        return Application.persistentDataPath;
	}
	
	
	public static Texture2D GetTexture2D(string texName)
	{
		// Loads from the Textures folder, not the Texture folder that GetSpriteEmotion uses. A
		// missing asset gives null.
		Texture2D tex = (Texture2D)Resources.Load("Textures/" + texName);	
		return tex;
	}
	
	public static void DisableLog()
	{
		// Turns off the shared Unity logger, so every Debug.Log and Debug.LogError in this code
		// stops printing.
		Debug.logger.logEnabled = false;
	}
}
