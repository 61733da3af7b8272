/*
 * Each frame, checks whether this background's vertical extent overlaps the visible world area. It
 * loads the sprite from Resources/FonsSelector while visible, and clears and unloads it once off
 * screen. The name is mapped for the device in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassBaseFonSelector : MonoBehaviour
{
	public string nameFon = "";
	Vector2 worldScreenSize;
	public float heightFon = 0f;
	bool isPicLoaded = false;

	Sprite picFon = null;
	Image componentImage = null;
	void Start ()
	{
		// The screen's top-right corner in world units; Update uses its y as the top bound and its
		// negative as the bottom bound.
		worldScreenSize = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
		componentImage = GetComponent<CanvasRenderer>().GetComponent<Image>();
		nameFon = ClassGameManager.Instance.getRealNameImageForDevice(nameFon);
	}

	void Update ()
	{
		// Half of heightFon is scaled by ClassSelectorCanvasMenu.KoefChangeSizeCamera plus a 5%
		// margin. For example, heightFon 10 and factor 1 give a range of 5.25 above and below the
		// position.
		float top = transform.position.y + heightFon / 2*ClassSelectorCanvasMenu.KoefChangeSizeCamera*1.05f;
		float bottom = transform.position.y - heightFon / 2*ClassSelectorCanvasMenu.KoefChangeSizeCamera*1.05f;
		if (bottom > worldScreenSize.y || top < -worldScreenSize.y) {
			hideAndRemovePic ();
		} else {
			loadAndShowPic ();
		}				
	}

	void loadAndShowPic(){
		// isPicLoaded keeps Resources.Load and UnloadUnusedAssets from running again on every
		// frame.
		if (!isPicLoaded) {
			picFon = Resources.Load<Sprite> ("FonsSelector/" + nameFon);
			componentImage.sprite = picFon;
			isPicLoaded = true;
		}
	}

	void hideAndRemovePic(){
		if (isPicLoaded) {
			componentImage.sprite = null;
			picFon = null;
			// Clearing the sprite and its reference first lets the texture be freed.
			Resources.UnloadUnusedAssets();
			isPicLoaded = false;
		}
	}
}
