using UnityEngine;

public class ClassExclamationBtnWardrobe : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Once the wardrobe has been opened (flag 1), the reminder mark stays hidden.
		if (PlayerPrefs.GetInt (ClassShopScroll.WARDROBE_SELECTED_WAS) == 1) {
			this.gameObject.SetActive (false);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
} // end class
