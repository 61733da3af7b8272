/*
 * Ground that a knife object can split in two. At Start it crops its sprite to a texture region
 * matching its world width at 100 pixels per unit, then draws its outline. createRazlom records
 * the knife's edges. A few physics steps later, makeNew2Grounds spawns two ground prefabs covering
 * the parts outside the cut, each told where its texture region starts so the pattern continues
 * across the pieces. It then posts CREATE_RAZLOM and marks this ground as no longer live.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ClassGroundRazlom : ClassGroundSeisma {

	public static string CREATE_RAZLOM = "CREATE_RAZLOM";

	float scaleKoord;
	public SpriteRenderer spriteRender;
	public GameObject ground;

	int timeAction;
	public static int IDD;
	int idd;


	[HideInInspector]
	public float groundHalfWidth;
    public float deltaRectTextureX;
	bool isStartRazlom;
	public BoxCollider2D boxTrigger;
	float knifeLeftX;
	float knifeRightX;

	public override void Start(){
		base.Start();
		// IDD is shared by all instances and each takes the next value, so idd numbers the grounds
		// in the order their Start runs.
		IDD++;
		idd = IDD;
		spriteRender = GetComponent<SpriteRenderer>();
		groundHalfWidth = spriteRender.bounds.extents.x;
		float lengthMy = groundHalfWidth*2/transform.localScale.x;
		float countPixelTexture = spriteRender.sprite.texture.width;
		scaleKoord = countPixelTexture/lengthMy;
		scaleKoord = 100;
		createTextureWithScale_1x1(transform.position.x-groundHalfWidth, transform.position.x+groundHalfWidth, deltaRectTextureX);

		createLine();
	}

	public void cancelRazlom(){
		isStartRazlom = false;
	}

	/// <summary>
	/// Example: ground from x = -2 to 2 at scaleKoord 100 asks for a 400-pixel-wide rect starting
	/// deltaX × 100 pixels in. The rect is clamped to the texture size, and its y is texture height
	/// minus rect height, so it is cut from the top of the texture. At Sprite.Create's default of
	/// 100 pixels per unit, 400 pixels become 4 units again.
	/// </summary>
	void createTextureWithScale_1x1(float leftX, float rightX, float deltaX = 0){
		isStartRazlom = false;
		leftX *= scaleKoord;
		rightX *= scaleKoord;
		deltaX *= scaleKoord;

		float widthRect = (rightX - leftX);
		float heightRect = spriteRender.bounds.extents.y*2*scaleKoord;

		Vector3 localScale = transform.localScale;
		BoxCollider2D box = GetComponent<BoxCollider2D>();
		// Both collider sizes are multiplied by the current scale before the scale is reset to 1,
		// so the colliders keep their world size.
		box.size = new Vector3(box.size.x*localScale.x, box.size.y*localScale.y);
		boxTrigger.size = new Vector3(boxTrigger.size.x*localScale.x, boxTrigger.size.y*localScale.y);

		transform.localScale = new Vector3(1, 1);// - Коэфициент Размера накладывается текстура со смещением
		Texture2D texture = spriteRender.sprite.texture;
		Vector2 sizeRect = new Vector3(widthRect, heightRect);
		Vector2 sizeTexture = new Vector3(texture.width, texture.height);
		if (sizeRect.x > texture.width) {sizeRect.x = texture.width;}
		if (sizeRect.y > texture.height) {sizeRect.y = texture.height;}
		float differenceHeight = sizeTexture.y-sizeRect.y;//Из-за смещения Текстуры по Y
		Rect rect = new Rect(deltaX, differenceHeight, sizeRect.x, sizeRect.y);//Тут можно Указать дельту X
		Sprite newSprite = Sprite.Create(texture, rect, new Vector2(0.5f, 0.5f));
		spriteRender.sprite = newSprite;
	}

	public override void FixedUpdate(){
		base.FixedUpdate();
		// timeAction is never reset. The split happens on the 5th counted step and the
		// notification on the 6th. cancelRazlom only pauses the count, and once the count is past
		// 6 neither step fires again.
		if (isStartRazlom){
			timeAction++;
			if (timeAction == 5){
				makeNew2Grounds();
			}
			if (timeAction == 6){
				NotificationCenter.getI.postNotification(CREATE_RAZLOM, gameObject);
				isLive = false;
			}
		}
	}

	public void createRazlom(){
		// Further calls while a split is pending keep the knife edges recorded first.
		if (!isStartRazlom){
			isStartRazlom = true;
			GameObject nozh = ClassLandDisaster.cloneNozh;
			knifeLeftX = nozh.transform.position.x-ClassLandDisaster.nozhHalfWidth;
			knifeRightX = nozh.transform.position.x+ClassLandDisaster.nozhHalfWidth;
		}
	}

	void makeNew2Grounds(){
		// Trace: ground from -2 to 2 with the knife at 0.5 and half-width 0.25. The left piece
		// spans -2 to 0.25 and returns 2.25 + 0.5 = 2.75. The right piece spans 0.75 to 2 and gets
		// offset 2.75, which is 275 pixels, where x = 0.75 sat in this ground's texture.
		float deltaR = createNewPartGround_ByScale(transform.position.x-groundHalfWidth, knifeLeftX, render.material.color, deltaRectTextureX);
		createNewPartGround_ByScale(knifeRightX, transform.position.x+groundHalfWidth, render.material.color, deltaR+deltaRectTextureX);
	}

	//коэфициент localScale.y не вляияет на ширину

	float createNewPartGround_ByScale(float leftX, float rightX, Color color, float deltaX = 0){
		// The scale is set to 1 for a moment so the bounds give the unscaled half width, and the
		// piece's x scale is its half width divided by that. A piece whose half width is 0.07 or
		// less is not spawned, but its width still counts in the returned offset.
		float saveLocalScaleY = transform.localScale.y;
		transform.localScale = new Vector3(1, 1, 0);
		float unscaledHalfWidth = spriteRender.bounds.extents.x;
		float widthPart = (rightX - leftX)/2;
		float posCenterPart = leftX + widthPart;
		float localScaleX_Part = widthPart/unscaledHalfWidth;
		if (widthPart > 0.07){
			var obj = Instantiate(ground, new Vector3(posCenterPart, transform.position.y, 0), transform.rotation);
			obj.transform.localScale = new Vector3(localScaleX_Part, saveLocalScaleY, 0);
			// The new piece's own Start reads deltaRectTextureX to crop its texture.
			obj.GetComponent<ClassGround>().deltaRectTextureX = deltaX;
			obj.GetComponent<Renderer>().material.color = color;
		}
		float fullSizeWidth = widthPart*2 + ClassLandDisaster.nozhHalfWidth*2;
		transform.localScale = new Vector3(1, saveLocalScaleY, 0);	
		return fullSizeWidth;
	}

	public override void destroy(){
		base.destroy();
	}
}
