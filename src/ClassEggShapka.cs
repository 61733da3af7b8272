/*
 * Plays the "shapka" animation part, optionally pinned at start to numFixedFramee; while
 * isFixedFramee is set frame requests are ignored, otherwise they pass straight through with no
 * folding.
 */
using UnityEngine;

public class ClassEggShapka : ClassPartEgg
{
	private static int Ii = 0;
	
	public bool isFixedFramee = false;
	public int numFixedFramee = -1;

	public override void Start()
	{
		nameAnim = "shapka";

		base.Start();

		if (numFixedFramee > -1)
		{
			gotoAndStop(nameAnim, numFixedFramee);
		}
	}
	
	public override void gotoAndStopNumFrame(int numFrame)
	{
		if (isFixedFramee) return;

		base.gotoAndStopNumFrame(numFrame);
	}
}
