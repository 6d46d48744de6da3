/*
 * Empty data holder with only a parameterless constructor and no state.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataClass
{

	public DataClass ()
	{
		
	}
}
