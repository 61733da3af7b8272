/*
 * Same frame folding as the eye part, for the "rot" animation: frames 6 to 30 map onto 1 to 5 in
 * cycles of five, and isFixedFrame makes frame requests do nothing.
 */
using UnityEngine;

public class ClassEggRot : ClassPartEgg
{
	public bool isFixedFrame = false;
	public int numFixedFrame = -1;

	public override void Start()
	{
		nameAnim = "rot";

		base.Start();

		// A fixed frame of 0 or more is shown once at start through gotoAndStop, not through the
		// folding override below.
		if (numFixedFrame > -1)
		{
			gotoAndStop(nameAnim, numFixedFrame);
		}
	}

	public override void gotoAndStopNumFrame(int numFrame)
	{
		if (isFixedFrame) return;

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
