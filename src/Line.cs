/*
 * Story content types: Line is one spoken line with an actor and an emotion, and Answer is a
 * selectable choice that points at a response index. ActionStory splits an underscore-separated
 * action string into a function name and a list of parameters.
 */
using System.Collections.Generic;
using System;
using UnityEngine;



public class Line 
{
	public string textLine;
	public string actor;
	public GlobalEnum.ActorEmotion emotion;
	public List<ActionStory> actions;

	public Line()
	{
		textLine = string.Empty;
		actor = "me";
		emotion = GlobalEnum.ActorEmotion.Neutral;
		actions = new List<ActionStory>();
	}
}


public class Answer 
{
	public string textAnswer;
	public string tex;
	public int idResponse;
	public List<ActionStory> actions;
	
	public Answer()
	{
		textAnswer = string.Empty;
		tex = "null";
		idResponse = 0;
		actions = new List<ActionStory>();
	}
}

public class ActionStory
{ 
	public string function;
	public List<string> listParameter;
	
	public ActionStory()
	{
		function = null;
		listParameter = new List<string>();
	}
	
	public ActionStory(string actionFormat)
	{
		function = null;
		listParameter = new List<string>();
		SetAction(actionFormat);
	}
	
	/// <summary>
	/// For example, "give_coin_5" gives the function "give" and the parameters ["coin","5"]. A
	/// string with no '_' still sets the function but logs an error because it has no parameters.
	/// </summary>
	public void SetAction(string actionFormat)
	{
		if(actionFormat != null && actionFormat != string.Empty)
		{
			string[] splittedParts = actionFormat.Split('_');
			if(splittedParts.Length > 0)
			{
				function = splittedParts[0];
				if(splittedParts.Length > 1)
				{
					for (int i=1; i<splittedParts.Length; i++)
					{
						listParameter.Add(splittedParts[i]);
					}
				}
				else
				{
					Debug.LogError("Action bez parametara: " + actionFormat);
				}
			}
			else
			{
				Debug.LogError("Action invalid format: " + actionFormat);
			}
		}
		else
		{
			Debug.LogError("Action prazana string.");
		}
	}
}
