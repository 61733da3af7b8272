using UnityEngine;

public class ClassRock : ClassStaticObjects {
	public override void Start () {
		base.Start ();
	}

	/// <summary>
	/// Left empty on purpose so rocks stay for the whole level.
	/// </summary>
	public override void removeFirstIfOutOfScreen(){
		//этот метод наследуется с ClassStaticObjects
		//но тут мы не удаляем обьект, так как они все что есть, они появляются только в определенном месте в начале уровня
	}
}
