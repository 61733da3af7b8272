/*
 * Drives the egg's "glaza" animation part: requested frames 6 to 30 are folded back onto 1 to 5
 * before reaching the base, and isFixedFramee blocks all frame requests.
 */
using UnityEngine;

public class ClassEggGlaza : ClassPartEgg
{
	private static int Ii = 1;
	
	public bool isFixedFramee = false;
	public int numFixedFramee = -1;

	public ClassEggGlaza()
	{

	}

	public override void Start()
	{
		nameAnim = "glaza";

		base.Start();

		if (numFixedFramee > -1)
		{
			gotoAndStop(nameAnim, numFixedFramee);
		}
	}

	public override void gotoAndStopNumFrame(int numFrame)
	{
		if (isFixedFramee) return;

		// Example: 17 becomes 2; a remapped value of 1 to 5 matches no later test, and frames up
		// to 5 or above 30 pass unchanged.
		if (numFrame == 6 || numFrame == 11 || numFrame == 16 || numFrame == 21 || numFrame == 26)
		{
			numFrame = 1; 
		}

		if (numFrame == 7 || numFrame == 12 || numFrame == 17 || numFrame == 22 || numFrame == 27)
		{
			numFrame = 2; 
		}

		if (numFrame == 8 || numFrame == 13 || numFrame == 18 || numFrame == 23 || numFrame == 28)
		{
			numFrame = 3; 
		}

		if (numFrame == 9 || numFrame == 14 || numFrame == 19 || numFrame == 24 || numFrame == 29)
		{
			numFrame = 4; 
		}

		if (numFrame == 10 || numFrame == 15 || numFrame == 20 || numFrame == 25 || numFrame == 30)
		{
			numFrame = 5; 
		}

		base.gotoAndStopNumFrame(numFrame);
	}	
}
