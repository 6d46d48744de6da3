/// <summary>
/// The DressUp and DressUpSwimsuit scenes.
/// </summary>
public static class DressUpScenes
{
	public static void Build()
	{
	}
}
