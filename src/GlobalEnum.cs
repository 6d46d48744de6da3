/*
 * Defines the story's enums and maps a name to its zero-based position among an enum's names;
 * callers cast that position back to the enum.
 */
using System;
using UnityEngine;

public static class GlobalEnum
{
	public static int GetEnumType(string type,Type enumType)
	{
		string[] names = Enum.GetNames(enumType);
		int position = 0;
		foreach(string n in names)
		{
			if ( n == type)
			{
				return position;
			}
			position++;
		}
		
		Debug.LogError("GetEnumType : _" + type + "_");
		
		// When nothing matches, it logs an error and returns the name count, one past the last
		// value. For ChapterStatus that is 4.
		return position;
	}
	
	
	public enum ActorEmotion
	{
	
		Neutral , 
		Joy , // sreca
		Surprise , 
		Contempt , // bes, tuga
		Sadness , // tuga
		Anger , 
		Disgust , //gadjenje
		Fear , // strah
		
	}
	
	public enum ActorType
	{
		Narator,
		Me,
		Other
	
	}
	
	public enum StoryItemType
	{
		Narator,
		StoryLine,
		Choices,
		Response,
		TheEnd
	}
	
	
	public enum ChapterStatus
	{
		Unlock,
		FreeToUnlock,
		Lock,
		End
	}
	
}
