/*
 * Keeps the disaster icons in three ArrayLists and lays them out in a row along the top of the
 * screen. One fixed update after Start, it collects every object tagged disaster, orders them from
 * left to right by x and moves them into place. iconSelected, iconUnselected and iconOver move
 * icons between the sorted list and the selected list. iconOver also reflows the row and posts
 * DISASTERS_COUNT_OVER once the last icon is gone. The static IconController points at the live
 * instance until destroy, and RightXIcons holds where the row ends.
 */
using System.Collections;
using UnityEngine;

public class ClassIconController : ClassBaseGameObject {
	public static string DISASTERS_COUNT_OVER = "DISASTERS_COUNT_OVER";
	public static string DISASTER_ACTION_FINISHED = "DISASTER_ACTION_FINISHED";
	
	/// <summary>
	/// Static, so it outlives this object; destroy resets it to 0.
	/// </summary>
	public static int coursVeter;
	
	/// <summary>
	/// arrAllIcons keeps the left-to-right order used for layout, while icons move between
	/// arrSortedIconDisasters (not selected) and arrIconDisasterSelected.
	/// </summary>
	public ArrayList arrSortedIconDisasters = new ArrayList();
	public ArrayList arrIconDisasterSelected = new ArrayList();
	public ArrayList arrAllIcons = new ArrayList();
	private Rect rectIcon;
	private float yIconPos;
	private float xStartIconPos;
	
	public static ClassIconController IconController;
	public static float RightXIcons;
	
	public ClassIconController() {}

	public override void Start() {
		base.Start();
		print("ClassIconController Start");
		
		IconController = this;
		
		// Sorting is deferred to a coroutine that waits one fixed update before it reads icon
		// positions.
		StartCoroutine(waitABit());
	}
	
	private IEnumerator waitABit() {
		yield return new WaitForFixedUpdate();
		
		firstSortedIconDisasters();
	}

	/// <summary>
	/// An index past the end is clamped to the last icon, so asking for 10 with 4 icons returns
	/// index 3. An empty list or a negative index still throws.
	/// </summary>
	public GameObject getIcon(int ind) {
		if(ind > arrSortedIconDisasters.Count - 1) {
			ind = arrSortedIconDisasters.Count - 1;
		}
		return arrSortedIconDisasters[ind] as GameObject;
	}

	private void firstSortedIconDisasters() { //метод сортирует иконки бедствий по оси X от левого к правому
		GameObject[] arrAllDisasters = GameObject.FindGameObjectsWithTag("disaster");
		ArrayList arrUnsortedIcons = new ArrayList();
		foreach(GameObject item in arrAllDisasters) {
			arrUnsortedIcons.Add(item);
		}
		
		// Selection sort: each pass finds the leftmost remaining icon and appends it to both
		// lists, so icons at x = 2, -1 and 0 come out as -1, 0, 2. With equal x the first one
		// found wins, because the test is strict.
		while(arrUnsortedIcons.Count > 0) {
			float x = int.MaxValue;
			GameObject neastObj = null;
			foreach(GameObject item in arrUnsortedIcons) {
				float curBeginX = item.transform.position.x;
				if(curBeginX < x) {
					x = curBeginX;
					neastObj = item;
				}
			}
			
			arrSortedIconDisasters.Add(neastObj);
			arrAllIcons.Add(neastObj);
			
			arrUnsortedIcons.Remove(neastObj);
		}
		
		// Converting the top-right screen corner gives the world extents, so the row starts just
		// inside the top-left. y is the top edge minus height/1.2 and x is the left edge plus
		// width/1.15. The first icon's rect size is used for every icon, and an empty list throws
		// here.
		Vector3 screenCorner = new Vector3(Screen.width, Screen.height, 0);
		Vector3 worldScreenSize = Camera.main.ScreenToWorldPoint(screenCorner);
		GameObject oneIcon = arrSortedIconDisasters[0] as GameObject;
		rectIcon = oneIcon.GetComponent<RectTransform>().rect;
		yIconPos = worldScreenSize.y - rectIcon.height/1.2f;
		xStartIconPos = -worldScreenSize.x + rectIcon.width/1.15f;

		sortedIconPosition(true);
	}

	public void iconSelected(object sender) {
		// The first selected icon that has not started is returned to the sorted list and
		// deactivated. The break is needed because the list being iterated is changed inside the
		// loop.
		foreach(GameObject item in arrIconDisasterSelected) {
				ClassBaseIconDisaster bd = item.GetComponent<ClassBaseIconDisaster>();
				if(!bd.isStarted) {
					arrIconDisasterSelected.Remove(item);
					arrSortedIconDisasters.Add(item);
					bd.setDeactivate();
					
					break;
				}
		}
		
		arrSortedIconDisasters.Remove(sender);
		arrIconDisasterSelected.Add(sender);
		// Reverse flips the whole list after the add, so the new icon ends up first.
		arrIconDisasterSelected.Reverse();
	}

	public void iconUnselected(object sender) {
		arrIconDisasterSelected.Remove(sender);
		arrSortedIconDisasters.Add(sender);
	}

	/// <summary>
	/// Every other started, selected icon receives the starter's component, and each subclass's
	/// setDeactivateByStartedOtherDisaster decides whether that kind of disaster stops it.
	/// </summary>
	public void deactivateAllWorkedDisasters(object sender) {
		foreach (GameObject item in arrIconDisasterSelected) {
			if(item != (sender as GameObject)) {
				ClassBaseIconDisaster curItemScript = item.GetComponent<ClassBaseIconDisaster>();
				if(curItemScript.isStarted) {
					curItemScript.setDeactivateByStartedOtherDisaster((sender as GameObject).GetComponent<ClassBaseIconDisaster>());
				}
			}
		}
	}

	/// <summary>
	/// Icons are placed in arrAllIcons order at steps of 1.2 widths, and isFast passes k = 0.01
	/// instead of 0.12 to startMoveTo. With width 1 and three icons the steps are 0, 1.2 and 2.4;
	/// xIconStep ends at 3.6, plus 0.3 gives 3.9, which is added to xStartIconPos for RightXIcons.
	/// </summary>
	private void sortedIconPosition(bool isFast = false) {
		float xIconStep = 0;
		float k = 0.12f;
		if(isFast) {
			k = 0.01f;
		}
		foreach (GameObject item in arrAllIcons) {
			item.GetComponent<ClassBaseIconDisaster>().startMoveTo(new Vector3(xStartIconPos + xIconStep, yIconPos, 0), k, new Vector3(1,0,0));
			xIconStep += rectIcon.width*1.2f;
		}
		
		xIconStep += rectIcon.width*0.3f;
		RightXIcons = xStartIconPos + xIconStep;
	}

	/// <summary>
	/// Same layout at 1.1 widths, skipping exceptIcon so that the others close the gap. RightXIcons
	/// is not updated.
	/// </summary>
	private void sortedSelectedIconPosition(GameObject exceptIcon = null) {
		float xIconStep = 0;
		float k = 0.12f;
		foreach (GameObject item in arrAllIcons) {
			if(item != exceptIcon) {
				item.GetComponent<ClassBaseIconDisaster>().startMoveTo(new Vector3(xStartIconPos + xIconStep, yIconPos, 0), k, new Vector3(1,0,0));
				xIconStep += rectIcon.width*1.1f;
			}
		}
	}
	
	public void stopAllDisastersIfLevelPassed() {
		foreach(GameObject item in arrIconDisasterSelected) {
			ClassBaseIconDisaster ss = item.GetComponent<ClassBaseIconDisaster>();
			ss.setTimer0();
		}
	}

	/// <summary>
	/// Reads the static list kept by ClassBaseIconDisaster rather than this controller's lists.
	/// </summary>
	public bool getIsExistsWorkedDisaster() {
		foreach(ClassBaseIconDisaster item in ClassBaseIconDisaster.ArrIconDisasterObjClass) {
			if(item.isStarted) {
				return true;
			}
		}
		return false;
	}
	
	public void iconOver(object sender) {
		(sender as GameObject).GetComponent<ClassBaseIconDisaster>().isLive = false;

		if (arrAllIcons.Count == 0)
			return;
		arrIconDisasterSelected.Remove(sender);
		arrSortedIconDisasters.Remove(sender);
		arrAllIcons.Remove(sender);
		sortedIconPosition();
		
		if(arrAllIcons.Count == 0) {
			NotificationCenter.getI.postNotification(DISASTERS_COUNT_OVER, gameObject);
		}
		
		// Posted on every removal, after DISASTERS_COUNT_OVER when the last icon goes.
		NotificationCenter.getI.postNotification(DISASTER_ACTION_FINISHED, gameObject);
	}
	
	public override void destroy() {
		// Static state is reset here because it outlives this object; only arrSortedIconDisasters
		// is emptied.
		IconController = null;
		coursVeter = 0;
		while(arrSortedIconDisasters.Count > 0) {
			arrSortedIconDisasters.RemoveAt(0);
		}
		base.destroy();
	}
}
