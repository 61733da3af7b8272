/*
 * Follows the same press, drag and release flow as ClassTectonicDisaster, with three differences:
 * the translucent copy is a ClassTempGroundTectonicUpDown, the release calls createTectonicUpDown
 * on the ground's ClassGroundTectonicUpDown, and completion arrives as TECTONIC_UPDOWN_OVER. Each
 * press also copies two switches, isOffTectonicMoveDown and isIgnorLimitsUp, from the pressed
 * ground onto the copy.
 */
using UnityEngine;

public class ClassTectonicDisasterUpDown : ClassBaseIconDisaster
{
	public static string TECTONIC_LIFT = "TECTONIC LIFT";

	public GameObject shtrih;

	public ClassFingerMoveGround lookingObjectForTempGround;

	public GameObject groundTectonic;

	public bool isTestLimitsInUpdate;

	public float stepTestLimits = 50f;

	private ClassTempGroundTectonicUpDown objectTempGround;

	private bool isVirtualMouseEvent;

	public override void Start()
	{
		base.Start();
		nameDisaster = TECTONIC_LIFT;
		// nameDisasterEnglish keeps TECTONIC_LIFT even when the flag below replaces nameDisaster.
		nameDisasterEnglish = nameDisaster;
		if (ClassFlags.IsXiaomi)
		{
			nameDisaster = "?????";
		}
	}

	public override void setActivate()
	{
		base.setActivate();
		// The release listener is only added inside mouseDownOnGround, once a ground is pressed.
		NotificationCenter.getI.addCallback(ClassGround.MOUSE_DOWN, mouseDownOnGround);
	}

	/// <summary>
	/// Declared virtual, so a subclass can change how a press on a ground is handled.
	/// </summary>
	public virtual void mouseDownOnGround(object sender)
	{
		groundTectonic = (GameObject)sender;
		ClassGround ground = groundTectonic.GetComponent<ClassGround>();
		// When the pressed ground has isGenerateMouse set, the press only moves the copy along
		// with the finger hint and never starts the disaster.
		isVirtualMouseEvent = ground.isGenerateMouse;
		if (!isVirtualMouseEvent && lookingObjectForTempGround != null)
		{
			lookingObjectForTempGround.gameObject.SetActive(false);
		}
		// Pressing again before release replaces the earlier copy instead of adding another.
		if (objectTempGround != null)
		{
			Object.Destroy(objectTempGround.gameObject);
			objectTempGround = null;
		}
		GameObject tempGround = new GameObject("tempGround");
		tempGround.transform.position = groundTectonic.transform.position;
		SpriteRenderer groundRenderer = groundTectonic.GetComponent<SpriteRenderer>();
		SpriteRenderer spriteRenderer = tempGround.AddComponent<SpriteRenderer>();
		spriteRenderer.sprite = groundRenderer.sprite;
		spriteRenderer.sortingLayerName = "areaGround";
		spriteRenderer.sortingOrder = 100;
		spriteRenderer.material = Resources.Load("Comic Sans MS", typeof(Material)) as Material;
		Color color = spriteRenderer.material.color;
		// An alpha of 0.6 makes the copy a see-through preview over the real ground.
		color.a = 0.6f;
		spriteRenderer.material.color = color;
		objectTempGround = tempGround.AddComponent<ClassTempGroundTectonicUpDown>();
		objectTempGround.mainGround = groundTectonic;
		objectTempGround.isTestLimitsInUpdate = isTestLimitsInUpdate;
		objectTempGround.stepTestLimits = stepTestLimits;
		objectTempGround.shtrih = shtrih;
		// These two come from the pressed ground, so each ground sets them for itself.
		objectTempGround.isOffTectonicMoveDown = ground.isOffTectonicMoveDown;
		objectTempGround.isIgnorLimitsUp = ground.isIgnorLimitsUp;
		if (isVirtualMouseEvent)
		{
			objectTempGround.lookingObject = lookingObjectForTempGround;
		}
		// Running disasters are stopped on press, even if the drag later proves too short.
		ClassIconController.IconController.deactivateAllWorkedDisasters(base.gameObject);
		NotificationCenter.getI.addCallback(ClassGround.MOUSE_UP, mouseUp);
	}

	private void mouseUp(object sender)
	{
		// A drag shorter than 0.1, as measured by getDeltaPosition, starts nothing; after a player
		// press, the finger hint is shown and re-selected.
		if (objectTempGround.getDeltaPosition() >= 0.1f)
		{
			if (!isVirtualMouseEvent)
			{
				groundTectonic.GetComponent<ClassGroundTectonicUpDown>().createTectonicUpDown(objectTempGround.newPosition);
				setStartDisaster();
				ClassPicFon.PicFon.setStartSwing();
				// While the effect runs, new presses are ignored until TECTONIC_UPDOWN_OVER
				// arrives for this ground.
				NotificationCenter.getI.removeCallback(ClassGround.MOUSE_DOWN, mouseDownOnGround);
				NotificationCenter.getI.addCallback(ClassGroundTectonicUpDown.TECTONIC_UPDOWN_OVER, overTectonic);
			}
		}
		else if (!isVirtualMouseEvent && lookingObjectForTempGround != null)
		{
			lookingObjectForTempGround.gameObject.SetActive(true);
			lookingObjectForTempGround.iconSelected(this);
		}
		// Runs in every branch: the listener is removed first, then the copy is destroyed and
		// cleared.
		NotificationCenter.getI.removeCallback(ClassGround.MOUSE_UP, mouseUp);
		Object.Destroy(objectTempGround.gameObject);
		objectTempGround = null;
	}

	public void overTectonic(object sender)
	{
		// Notices from other grounds are ignored.
		if (groundTectonic == (sender as GameObject))
		{
			NotificationCenter.getI.removeCallback(ClassGroundTectonicUpDown.TECTONIC_UPDOWN_OVER, overTectonic);
			if (isStarted)
			{
				setDeactivate();
			}
		}
	}

	public override void setTimer0()
	{
		base.setTimer0();
		// groundTectonic must already have been set by a press.
		groundTectonic.GetComponent<ClassGroundTectonicUpDown>().cancelTectonicUpDownDisaster();
	}

	public override void stop()
	{
		base.stop();
		removeListeners();
		setDisasterOver();
	}

	public override void setDeactivateByStartedOtherDisaster(ClassBaseIconDisaster classObjectStartedDisaster)
	{
		// Uses the same filter as ClassTectonicDisaster: same-ground land, tectonic or up-down
		// disasters cancel this one, a ClassSeismaDisaster cancels it on any ground, and other
		// disasters never do.
		if (classObjectStartedDisaster is ClassLandDisaster || classObjectStartedDisaster is ClassSeismaDisaster || classObjectStartedDisaster is ClassTectonicDisaster || classObjectStartedDisaster is ClassTectonicDisasterUpDown)
		{
			ClassLandDisaster classLandDisaster = classObjectStartedDisaster as ClassLandDisaster;
			if (classLandDisaster != null && classLandDisaster.curGround != groundTectonic)
			{
				return;
			}
			ClassTectonicDisaster classTectonicDisaster = classObjectStartedDisaster as ClassTectonicDisaster;
			if (classTectonicDisaster != null && classTectonicDisaster.groundTectonic != groundTectonic)
			{
				return;
			}
			ClassTectonicDisasterUpDown classTectonicDisasterUpDown = classObjectStartedDisaster as ClassTectonicDisasterUpDown;
			if (classTectonicDisasterUpDown != null && classTectonicDisasterUpDown.groundTectonic != groundTectonic)
			{
				return;
			}
			base.setDeactivateByStartedOtherDisaster(classObjectStartedDisaster);
		}
	}

	public override void setDeactivate()
	{
		// The background swing and the ground effect exist only once the disaster has started.
		if (isStarted)
		{
			NotificationCenter.getI.removeCallback(ClassGroundTectonicUpDown.TECTONIC_UPDOWN_OVER, overTectonic);
			ClassPicFon.PicFon.setStopSwing();
			groundTectonic.GetComponent<ClassGroundTectonicUpDown>().cancelTectonicUpDownDisaster();
		}
		if (objectTempGround != null)
		{
			Object.Destroy(objectTempGround.gameObject);
			objectTempGround = null;
		}
		base.setDeactivate();
		removeListeners();
	}

	private void removeListeners()
	{
		NotificationCenter.getI.removeCallback(ClassGroundTectonicUpDown.TECTONIC_UPDOWN_OVER, overTectonic);
		NotificationCenter.getI.removeCallback(ClassGround.MOUSE_DOWN, mouseDownOnGround);
		NotificationCenter.getI.removeCallback(ClassGround.MOUSE_UP, mouseUp);
	}

	public override void destroy()
	{
		removeListeners();
		base.destroy();
	}
}
