using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop with three swipe panels (coins, costumes, ad removal); the open tab and the chosen icon of
/// each tab are kept in PlayerPrefs.
/// </summary>
public class ClassShopScroll : MonoBehaviour {
	public static string PREFS_NAME_OPEN = "PREFS_NAME_OPEN";
	public static string COINTS = "COINTS";
	public static string WARDROBE = "WARDROBE";
	public static string REMOVEADS = "REMOVEADS";
	public static string WARDROBE_SELECTED_WAS = "WARDROBE_SELECTED_WAS";

	public static string NameSliderFrom = "Selector";

	private GameObject movePanel;
	public GameObject movePanelCoints;
	public GameObject movePanelWardrobe;
	public GameObject movePanelRemoveAds;

	public Button butCoints;
	public Button butWardRobe;
	public Button butRemoveAds;
	public Button butRestore;

	ArrayList arrSliderBut = new ArrayList();

	private GameObject currentIcon;
	private bool isDown;
	private Vector3 downMousePos;
	private Vector3 startPanelPos;
	private Vector3 targetMovePanelPos;
	private Vector3 lastPanelPos;
	private int curNumIcon;

	public string nameOpenMode;

	public static ClassShopScroll ShopScroll;

	public static bool IsWasMove = false;
	public static bool IsLockMove;//если запретить движение, например, если не добежал покупки до конца
	public Text textConnecting;
	public Text debugConsol;

	private bool isWithSound;

	void Start () {
		debugConsol.gameObject.SetActive (ClassFlags.IsShowDebug);
		if (Purchaser.ObjectPurchaser != null) {
			Purchaser.ObjectPurchaser.debugText = debugConsol;
		}

		ShopScroll = this;
		string open = PlayerPrefs.GetString (PREFS_NAME_OPEN, COINTS);
		// Sound stays off while Start opens the saved tab and is turned on afterwards.
		isWithSound = false;

		textConnecting.gameObject.SetActive (false);
		
		if (open == COINTS) {
			clickCoints ();
		}
		if (open == WARDROBE) {
			clickWardrobe ();
		}
		if (open == REMOVEADS) {
			clickRemoveAds ();
		}

		isWithSound = true;

		IsWasMove = false;
	}

	int n = 0;
	/// <summary>
	/// The panel is parked far away for a couple of physics steps so its buttons can lay out before
	/// it is placed and the icons are gathered by tag.
	/// </summary>
	IEnumerator firstUpdate(){ 
		movePanel.transform.position = new Vector2(0, 1000f);
		movePanel.SetActive (true);

		yield return new WaitForFixedUpdate ();
		// n is a field and is reset at the end, so every later tab switch waits the same number of
		// steps.
		while ((n += 1) < 2) {
			yield return new WaitForFixedUpdate ();
		}

		movePanel.transform.position = new Vector2(0, 0);

		//выбираем кнопки котрые нужно будет мониторить на выравнивание
		arrSliderBut.Clear();
		GameObject[] arrButs = GameObject.FindGameObjectsWithTag ("sliderButShop");
		foreach (GameObject go in arrButs) {
			arrSliderBut.Add (go);
		}

		//стрелка на нулевой позиции
		currentIcon = getIconByNum(curNumIcon);
		moveToTarget (currentIcon, false);
		n = 0;

		//проверяем есть ли инернет, если есть провереям можно ли покупать
		if (nameOpenMode == COINTS) {
			movePanelCoints.GetComponent<ClassSliderCoints>().testConnected();
		}
	}

	private void OnMouseDown(){
		if (IsLockMove) {
			return;
		}

		isDown = true;
		IsWasMove = false;
		iTween.Stop (movePanel);
		downMousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);

		startPanelPos = movePanel.transform.position;
	}

	private void OnMouseOver(){
		if (IsLockMove) {
			return;
		}
		
		if (isDown) {
			Vector3 d = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			float x = d.x - downMousePos.x;
			lastPanelPos = movePanel.transform.position;
			movePanel.transform.position = new Vector3 (startPanelPos.x + x, startPanelPos.y, startPanelPos.z);

			if (!IsWasMove) {
				// Only a swipe over 0.2 world units counts as a move, so a small shift stays a tap
				// on an icon.
				if (Mathf.Abs (x) > 0.2) {
					IsWasMove = true;
				}
			}
		}
	}

	private void OnMouseUp(){
		isDown = false;

		if (IsLockMove) {
			return;
		}

		GameObject target = getNeastTarget ();
		if (IsWasMove) {
			// If a swipe ends nearest the same icon, it moves one icon the other way from the last
			// frame's movement; the number is clamped to 1 through the icon count, which assumes
			// icons are numbered from 1 without gaps.
			if (target == currentIcon) {
				//если не поменялась таргет то значит была спецприалдка что иканка должна не остаться на месте она новая если передвинули стрек в другую сторону от той в которую катили
				//ну например, медленно справа в лево катит, и не дотянув до нужного номера катит в лево, тогда нужно на том же месте оставить границу, а передвинуть его в лево от него (обычно то катит вправо а движение в лево)

				float lastMoveX = movePanel.transform.position.x - lastPanelPos.x;
				if (Mathf.Abs (lastMoveX) != 0) {
					int dir = 1;
					if (lastMoveX < 0) {
						dir = -1;
					}
					int num = target.GetComponent<ClassIconButSliderShop> ().numIcon;
					int newNum = num - dir;
					newNum = Mathf.Clamp (newNum, 1, arrSliderBut.Count);
					target = getIconByNum (newNum);
				}
			}
		}

		moveToTarget (target);
	}

	private GameObject getIconByNum(int numIcon){
		foreach (GameObject go in arrSliderBut) {
			int num = go.GetComponent<ClassIconButSliderShop> ().numIcon;
			if (num == numIcon) {
				return go;
			}
		}
		return null; 
	}

	/// <summary>
	/// The nearest icon is the one closest to x = 0, the centre where the panel lines icons up.
	/// </summary>
	private GameObject getNeastTarget(){
		float minX = float.MaxValue;
		GameObject minButton = null;
		foreach (GameObject go in arrSliderBut) {
			float x = Mathf.Abs (go.transform.position.x);
			if (x < minX) {
				minX = x;
				minButton = go;
			}
		}
		return minButton; 
	}

	private void moveToTarget (GameObject target, bool isWithMove = true){
		if (target == null) {
			return;
		}

		currentIcon = target;

		Vector3 pos = movePanel.transform.position;

		// Moves the panel by the icon's offset from x = 0 so the icon lands in the centre.
		targetMovePanelPos = new Vector3 (pos.x - target.transform.position.x, pos.y, pos.z);

		if (isWithMove) {
			Hashtable hash = new Hashtable ();
			hash.Add ("position", targetMovePanelPos);
			hash.Add ("time", 0.8f);
			hash.Add ("oncomplete", "stopTween");
			iTween.MoveTo (movePanel, hash);
		} else {
			movePanel.transform.position = targetMovePanelPos;
		}

		int num = target.GetComponent<ClassIconButSliderShop> ().numIcon;
		// The tab name is also the PlayerPrefs key, so each tab remembers its own icon.
		PlayerPrefs.SetInt (nameOpenMode, num);
	}

	private void stopTween(){
		IsWasMove = false;
	}

	public void clickWardrobe(){
		if (nameOpenMode == WARDROBE) {
			return;
		}

		nameOpenMode = WARDROBE;

		// Each tab falls back to its own default icon: 2 for costumes, 3 for coins, 1 for ad
		// removal.
		curNumIcon = PlayerPrefs.GetInt (WARDROBE, 2);
		movePanel = movePanelWardrobe;

		movePanelCoints.SetActive (false);
		movePanelRemoveAds.SetActive (false);

		setDeactivateBut (butCoints);
		setDeactivateBut (butRemoveAds);
		setActivateBut (butWardRobe);

		IsLockMove = false;

		findNeedsIcon ();

		textConnecting.gameObject.SetActive (false);
		butRestore.gameObject.SetActive (false);

		//если киндер то неактивируем кнопку:
		if (ClassFlags.IsKids) {
            //так как можно было только один раз спокупать, то меняем все, не только цвет
            Image img = butWardRobe.transform.Find("Image").gameObject.GetComponent<Image>();

            // In kids builds the costume tab button is made fully transparent rather than just
            // greyed.
            img.color = new Color(1, 1, 1, 0);
            butWardRobe.image.color = new Color(1, 1, 1, 0);
        }

        //говорим, что был первый раз видит Шоп и выбрана кнопка Wardrobe, чтобы потом сделать нормально
        PlayerPrefs.SetInt (WARDROBE_SELECTED_WAS, 1);
	}

	//здесь есть попап, в который перепрыгивает сцена если юзер не может купить конту, будет переходить в этот метод
	public void clickCoints(bool isFromNotEnothMoney = false){
		// Clicking the tab that is already open does nothing, so its panel is not rebuilt.
		if (nameOpenMode == COINTS) {
			return;
		}

		nameOpenMode = COINTS;

		curNumIcon = PlayerPrefs.GetInt (COINTS, 3);
		movePanel = null;
		movePanel = movePanelCoints;

		movePanel.SetActive (true);
		movePanelWardrobe.SetActive (false);
		movePanelRemoveAds.SetActive (false);

		setDeactivateBut (butWardRobe);
		setDeactivateBut (butRemoveAds);
		setActivateBut (butCoints);


		if (isFromNotEnothMoney) {
			textConnecting.text = "CONNECTING TO STORE...";
			textConnecting.gameObject.SetActive (true);
		}

		//если нужно подключиться, и пользователь именно в этот раздел капает, то пишем сообеение, что идет подключение
		if (!Purchaser.IsInitialized) {
			textConnecting.gameObject.SetActive (true);
			textConnecting.text = "CONNECTING TO STORE...";
		}

		// This check comes after the connecting check, so a failed setup shows "Connection Failed"
		// instead.
		if (Purchaser.IsInitializedFailed) {
			textConnecting.gameObject.SetActive (true);
			textConnecting.text = "Connection Failed";
		}

		findNeedsIcon ();

		butRestore.gameObject.SetActive (false);
	}

	public void clickRemoveAds(){
		if (nameOpenMode == REMOVEADS) {
			return;
		}
		nameOpenMode = REMOVEADS;

		curNumIcon = PlayerPrefs.GetInt (REMOVEADS, 1);
		movePanel = movePanelRemoveAds;

		movePanelWardrobe.SetActive (false);
		movePanelCoints.SetActive (false);

		setDeactivateBut (butWardRobe);
		setDeactivateBut (butCoints);
		setActivateBut (butRemoveAds);

		IsLockMove = false;

		findNeedsIcon ();

		textConnecting.gameObject.SetActive (false);
	}

	private void setDeactivateBut(Button but){
		Image img = but.transform.Find ("Image").gameObject.GetComponent<Image>();
		img.color = Color.grey;
		but.image.color = Color.grey;

		//вертаем нормальный размер
		but.transform.localScale = new Vector3 (1, 1, 0);

		but.enabled = true;
	}
	private void setActivateBut(Button but){
		Image img = but.transform.Find ("Image").gameObject.GetComponent<Image>();
		img.color = Color.white;
		but.image.color = Color.white;

		//делаем больше
		but.transform.localScale = new Vector3 (1.1f, 1.1f, 0);

		but.enabled = false;
	}

	public void clickMenu(){
		// With no saved scene name it returns to the scene by its saved index.
		if (ClassFade.NameLastLevel == string.Empty) {
			ClassFade.LoadLevelByInd (ClassFade.NumLastLevel, true);
		} else {
			ClassFade.LoadLevel (ClassFade.NameLastLevel, true);
		}
	}

	public void findNeedsIcon(){
		StartCoroutine (firstUpdate ());
	}

	void OnDestroy(){
		nameOpenMode = string.Empty;

		ShopScroll = null;
	}
}
