/// <summary>
/// scene_0, where every story scene is played.
/// </summary>
public static class StoryScene0
{
	public static void Build()
	{
	}
}
