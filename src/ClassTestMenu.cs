using UnityEngine;
using UnityEngine.UI;

public class ClassTestMenu : MonoBehaviour {
	#region public var(s)

	#endregion

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Each handler loads a scene by name through ClassFade. These names must match scenes in the
	/// build.
	/// </summary>
	public void testMenu() {
        ClassFade.LoadLevel("Menu", true);
	}

	public void testSelector() {
        ClassFade.LoadLevel("Selector", true);
	}

	public void testGame() {
        ClassFade.LoadLevel("Level_1-s", true);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
