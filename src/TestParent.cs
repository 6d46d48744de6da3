/*
 * Constructor-chaining demo: each TestChild constructor runs its TestParent counterpart first, so
 * the parent logs before the child, and TestChild(int) sets both x and y.
 */
using UnityEngine;


public class TestParent
{
	public int x;
	public TestParent()
	{
		x = 0;
		Debug.Log("TestParnet");
	}
	public TestParent(int x)
	{
		this.x = x;
		Debug.Log("TestParnet X = " + x);
	}
}

	public class TestChild : TestParent
	{
		public int y;
		public TestChild() : base()
		{
			y = 0;
			Debug.Log("TestChild");
		}
		public TestChild(int y) : base(y)
		{
			this.y = y;
			Debug.Log("TestChild Y = " + y);
		}
	}
