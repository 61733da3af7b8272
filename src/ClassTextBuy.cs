/*
 * Sets the buy label's text to a fixed string when ClassFlags.IsXiaomi is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassTextBuy : MonoBehaviour {
	#region public var(s)

	#endregion
	public Text textBuy;
    // Use this for initialization
	void Start () {
		if(ClassFlags.IsXiaomi) textBuy.text = "购买";
	}


}
