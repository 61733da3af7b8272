using UnityEngine;
using UnityEngine.UI;
// покупка монет на пряиальную шляпу
public class ClassBuyCoins : MonoBehaviour {
	public Text countCoins;

	// Use this for initialization
	void Start () {
		// In kids mode the coin display is hidden and never subscribes, so no coin updates reach
		// it.
		if (ClassFlags.IsKids) {
			gameObject.SetActive (false);
			return;
		}
		updateCoints();
		// Subscribed after the first refresh so the text is set even if no change event ever
		// fires.
		NotificationCenter.getI.addCallback (ClassCoins.CHANGE_COUNT_COINS, updateCoints);
	}

	void updateCoints(object sender = null) {
		countCoins.text = string.Empty;
		countCoins.text = ClassCoins.Instance.getCoins().ToString();

	}
	// Update is called once per frame
	void Update () {
		
	}

	void OnDestroy()
	{
		// Unsubscribe so the notification center does not call into a destroyed Text.
		NotificationCenter.getI.removeCallback(ClassCoins.CHANGE_COUNT_COINS, updateCoints);
	}
} // end class
