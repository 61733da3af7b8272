using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// Vertical level list moved by dragging with inertia, kept between maxY (a negative limit) and 0.
/// </summary>
public class ClassSelectorScroll : ClassBaseGameObject , IPointerDownHandler {
	private Vector3 startPos;
	private Vector3 lastMousePos;
	//позиция мышки когда начал тянуть, чтобы проверить потом, насколько было перемещение и если он небольшое, то считать, что не было перемещения, а только клик
	private Vector3 startMousePos;

	private Vector3 lastPos;//последняя позиця камеры во время перетягивания и отпускания, чтобы понять, в какую сторону катить, если кидаем
	private Vector3 oldPos;//старая позиция камеры
	private bool isDrag;
	public bool isMoveWas;//если изображение двигали
	public float maxY;

	private bool isSlowDown;
	private float speed;
	public float koefSpeed = 0.94f;//500 - максимально и моментально как магнитом притягивает если останавливаешь, 0.9 - тормоз

	public static ClassSelectorScroll SelectorScroll;
	
	public override void Start () {
		base.Start ();

		startPos = this.transform.position;

		isMoveWas = false;

		SelectorScroll = this;

		StartCoroutine (calculateStartPos ());
	}

	private IEnumerator calculateStartPos(){
		// Waits one physics step so the level icons have positions before the list is scrolled to
		// the current level.
		yield return new WaitForFixedUpdate ();

		float posY = -ClassIconLevel.GetCurrentPositionY ();

		//не даем ущйти ниже ожидаемого
		posY = Mathf.Clamp(posY, maxY, 0);

		this.transform.position = new Vector3 (0, posY, this.transform.position.z);
	}

	public void OnPointerDown(PointerEventData eventData){
		//когда прокручиваем, то если было какое то перемещение то надо его прервать
		moveHasStoped();
	}

	public void OnMouseDown(){
	}

	public void goNewPosY(float newPosY){
		float targetY = -newPosY + this.transform.position.y;

		targetY = Mathf.Clamp(targetY, maxY, 0);

		startMoveTo (new Vector3(this.transform.position.x, targetY, this.transform.position.z), 0.3f,
			new Vector3(0, 0, this.transform.position.z));
	}

	public override void removeFirstIfOutOfScreen(){
	}

	public void mouseDown(){
	}

	public override void Update(){
		base.Update ();

		//если нажали на уровень, то не выполняем перемещение
		if (ClassBaseButton.IsMouseDown) {
			return;
		}
		

		if (isClickOnIconLevel) {
			//если кликнули на иконке и включен режим проигрывания в кружочках, то тоже ничего не делаем
			return;
		}

		//тащим экран:
		if (Input.GetMouseButton(0)) {
			// A new press stops any scripted move that is still running, so the finger takes over.
			if (isMove) {
				//оповещаем, что перемещение остановилось
				moveHasStoped ();
			}

			if (!isDrag) {
				//если только скадываем мышку, то запоминаем позицию мышки
				isDrag = true;

				isSlowDown = false;

				lastMousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

				startMousePos = lastMousePos;
			}
		} else {
			//иначе мы отжали кнопку и не держим ее

			//также если мы не держим кнопку, и были в этом состоянии, то нужно предотвратить толкание экрана
			//будем катить по  инетрци
			if (isDrag) {
				isDrag = false;

				// Reset on release so a later tap can pick a level again.
				isMoveWas = false;//это чтобы при нажатии можно было снова что-то выделить

					isSlowDown = true;
				//и запоминаем начальную скорость
				speed = this.transform.position.y - oldPos.y;
			}

			if (isSlowDown) {
				//будем тут потихоньку катить по инерции, трение сразу применяем к скорости
				float target = transform.position.y + (speed *= koefSpeed);

				if (Mathf.Abs(speed) > 0.001f && target < 0 && target > maxY) {
					transform.position = new Vector3 (0, transform.position.y + speed,
						startPos.z);
				} else {
					
					isSlowDown = false;

					if (target > 0) {
						transform.position = new Vector3 (0, 0,
							startPos.z);
					}
					if (target < maxY) {
						transform.position = new Vector3 (0, maxY,
							startPos.z);
					}
				}
			}
		}

		//смещаем камеру если тянем
		if (isDrag) {
			Vector3 dragMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			float disY = dragMouse.y - lastMousePos.y;
            float curDisMouse = Mathf.Abs(dragMouse.y - startMousePos.y);

			float pos = transform.position.y + disY;
			if (pos > startPos.y) {
				pos = startPos.y;
			}

			if (pos <= maxY) {
				pos = maxY;
			}

			// Only a drag over 0.3 world units from the press point counts as a move; a smaller
			// one is still treated as a click.
			if (curDisMouse > .3f) {
				isMoveWas = true;
			}

			oldPos = transform.position;
			transform.position = new Vector3(0, pos, startPos.z);
			lastPos = transform.position;

			lastMousePos = dragMouse;
		}
	}

	private bool isClickOnIconLevel;
	public void clickOnIconLevel(){
		isClickOnIconLevel = true;
		
		moveHasStoped();
	}

	public static string REMEMBER_POSITION = "REMEMBER_POSITION";

	private void setRememberPosition(){
		PlayerPrefs.SetFloat (REMEMBER_POSITION, transform.position.y);
	}
	private float getRememberPosition(){
		return PlayerPrefs.GetFloat (REMEMBER_POSITION);
	}

	/// <summary>
	/// Saves the scroll position before the static reference is cleared.
	/// </summary>
	public override void destroy(){
		setRememberPosition();

		SelectorScroll = null;
		base.destroy ();
	}
}
