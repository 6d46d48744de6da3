/*
 * StoryItem holds a type tag and a condition, and StoryLine adds a list of lines. Narator and
 * Response are StoryLine variants, and Choices holds a question, its answers and its responses.
 * Choices remembers the selected answer. When none is set, it takes the answer from the story
 * book's current answer index, so a restored position can resume inside a response.
 */
using System.Collections.Generic;
using System;
using UnityEngine;



public class StoryItem
{
	public GlobalEnum.StoryItemType type;
	public string condition;
	public StoryItem() 
	{
		type = GlobalEnum.StoryItemType.TheEnd;
		condition = string.Empty;
	}
	
	/// <summary>
	/// Unlike the parameterless constructor, this one leaves condition null.
	/// </summary>
	public StoryItem(GlobalEnum.StoryItemType type) 
	{
		this.type = type;
	}
}
		
public class StoryLine : StoryItem
{
	public List<Line> listLines;
	
	public StoryLine()
	{
		listLines = new List<Line>();
		type = GlobalEnum.StoryItemType.StoryLine;
	}
}

public class Narator : StoryLine
{
	
	public Narator()
	{
		type = GlobalEnum.StoryItemType.Narator;
	}
}

public class Response : StoryLine
{
	public int index;
	
	public Response()
	{
		type = GlobalEnum.StoryItemType.Response;
		index = 0;
	}
}

public class Choices : StoryItem
{
	public Line question;
	private Answer selectedAnswer;
	public List<Answer> listAnswers ;
	public List<Response> listResponses ;
	public string nestedChoice ;
	public Choices()
	{
		question = null;
		selectedAnswer = null;
		listAnswers = new List<Answer>();
		listResponses = new List<Response>();
		type = GlobalEnum.StoryItemType.Choices;
		nestedChoice = string.Empty;
	}
	
	public void SetAnswer(int index)
	{
		SetAnswer(listAnswers[index]);
	}
	
	public void SetAnswer(Answer answer)
	{
		selectedAnswer = answer;
	}
	
	public Answer GetAnswerSelected()
	{
		if(selectedAnswer == null)
		{
			if(GlobalVariables.storyBook.GetCurrentAnswerIndex() >= 0)
			{
				SetAnswer(GlobalVariables.storyBook.GetCurrentAnswerIndex());
			}
		}

		return selectedAnswer;
	}

	public int GetAnswerIndex()
	{
		try{
			return listAnswers.IndexOf(selectedAnswer);
		}catch {
			return -1;
		}
	}
	
	public Response GetResponse()
	{
		// idResponse is used as a position in listResponses, so an answer must already be selected
		// and its idResponse must lie in range.
		int index = selectedAnswer.idResponse;
		return listResponses[index];
	}
	
	public Line GetQuestion()
	{
		return question;
	}
}
