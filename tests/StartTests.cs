/*
 * Checks that a first start reaches the main menu with the story's four chapters, one label for
 * each, with the first reading "Chapter 1" and the last being the end entry.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheGameRunsFromPreloadToTheMainMenuWithOneButtonAChapter()
	{
		Engine engine = Play.FirstStart();

		Assert.Equal(new[] { "1", "2", "3", "End" }, GlobalVariables.storyBook.listChapter.Select(c => c.name));
		var labels = Play.Show("Canvas/MenuHolder/MainMenu/ChapterSelection/Holder").Where(l => l.Contains("Chapter/Text")).ToList();
		Assert.Equal(4, labels.Count);
		Assert.EndsWith("\"Chapter 1\"", labels[0]);
		Assert.EndsWith("\"To be continued...\"", labels[3]);
		Assert.Empty(engine.Errors());
	}
}
