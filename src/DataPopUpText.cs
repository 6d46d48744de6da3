using UnityEngine;

/// <summary>
/// Klasa koja cuva informacije o alert porukama.
/// </summary>
public class DataPopUpText
{
	public string naslov;
	public string pitanje;
	public string buttonNo;
	public string buttonYes;
	
	/// <summary>
	/// The argument order is title, question, No, Yes, but Awake passes "Yes" third, so buttonNo
	/// holds "Yes".
	/// </summary>
	public DataPopUpText(string naslov_C, string pitanje_C, string buttonNo_C, string buttonYes_C)
	{
		naslov		= naslov_C;
		pitanje		= pitanje_C;
		buttonNo	= buttonNo_C;
		buttonYes	= buttonYes_C;
	}
}
