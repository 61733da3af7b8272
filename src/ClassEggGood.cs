using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The good egg the player must not break: its death loses the level, and it laughs after a win.
/// </summary>
public class ClassEggGood : Egg {

	static private List<ClassEggGood> ArrEggsGood = new List<ClassEggGood>();

	public override void Start() {
		// Set before Egg.Start, so the egg is neither counted as angry nor listed with the bad ones.
		isGoodEgg = true;
		base.Start();

		ArrEggsGood.Add(this);
	}

	public static void StartSmehAllGood() {
		foreach (ClassEggGood egg in ArrEggsGood) {
			if(!egg.isStartDie) {
				egg.playAnim(ClassEggAnimation.EggAnimSmeh);
			}
		}
	}

	public override void destroy() {
		ArrEggsGood.Remove(this);
		base.destroy();
	}
}
