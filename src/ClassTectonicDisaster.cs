/*
 * Lets the player shift a ground. After activation, a press on a ground drops a translucent copy
 * of its sprite carrying ClassTempGroundTectonic, and the release turns the copy's displacement
 * into a shift of the real ground. Presses on a ground with isGenerateMouse set only move the copy
 * along with the finger hint and never start the shift. A started shift waits for the ground's
 * TECTONIC_OVER notice to deactivate, and stop, setDeactivate and destroy all unhook the three
 * notification callbacks.
 */
using UnityEngine;

public class ClassTectonicDisaster : ClassBaseIconDisaster
{
	public GameObject shtrih;

	public ClassFingerMoveGround lookingObjectForTempGround;

	public GameObject groundTectonic;

	public bool isTestLimitsInUpdate;

	public float stepTestLimits = 50f;

	private ClassTempGroundTectonic objectTempGround;

	private bool isVirtualMouseEvent;

	public override void Start()
	{
		base.Start();
		nameDisaster = "TECTONIC SHIFT";
		// nameDisasterEnglish keeps this English name even when the flag below swaps nameDisaster
		// for another one.
		nameDisasterEnglish = nameDisaster;
		if (ClassFlags.IsXiaomi)
		{
			nameDisaster = "构造转变";
		}
	}

	public override void setActivate()
	{
		base.setActivate();
		// Only the press listener is hooked here; mouseDown adds the release listener on each
		// press.
		NotificationCenter.getI.addCallback(ClassGround.MOUSE_DOWN, mouseDown);
	}

	private void mouseDown(object sender)
	{
		groundTectonic = (GameObject)sender;
		isVirtualMouseEvent = groundTectonic.GetComponent<ClassGround>().isGenerateMouse;
		// A press by the player hides the finger hint during the drag; startTectonic shows it
		// again if the drag turns out too short.
		if (!isVirtualMouseEvent && lookingObjectForTempGround != null)
		{
			lookingObjectForTempGround.gameObject.SetActive(false);
		}
		// Only one copy exists at a time: a new press discards the previous copy.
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
		// The loaded material's alpha is set to 0.6 so the copy stays see-through over the real
		// ground.
		Color color = spriteRenderer.material.color;
		color.a = 0.6f;
		spriteRenderer.material.color = color;
		objectTempGround = tempGround.AddComponent<ClassTempGroundTectonic>();
		objectTempGround.mainGround = groundTectonic;
		objectTempGround.isTestLimitsInUpdate = isTestLimitsInUpdate;
		objectTempGround.stepTestLimits = stepTestLimits;
		objectTempGround.shtrih = shtrih;
		if (isVirtualMouseEvent)
		{
			objectTempGround.lookingObject = lookingObjectForTempGround;
		}
		// Other running disasters are stopped as soon as a ground is grabbed, before the shift is
		// confirmed.
		ClassIconController.IconController.deactivateAllWorkedDisasters(base.gameObject);
		NotificationCenter.getI.addCallback(ClassGround.MOUSE_UP, startTectonic);
	}

	private void startTectonic(object sender)
	{
		// A drag of less than 0.1, as measured by getDeltaPosition, counts as a tap: no shift
		// starts, and a player tap shows and re-selects the hint.
		if (objectTempGround.getDeltaPosition() >= 0.1f)
		{
			if (!isVirtualMouseEvent)
			{
				groundTectonic.GetComponent<ClassGroundTectonic>().createTectonic(objectTempGround.newPosition);
				setStartDisaster();
				ClassPicFon.PicFon.setStartSwing();
				// Once a shift runs, further presses are ignored until the ground reports
				// TECTONIC_OVER.
				NotificationCenter.getI.removeCallback(ClassGround.MOUSE_DOWN, mouseDown);
				NotificationCenter.getI.addCallback(ClassGroundTectonic.TECTONIC_OVER, overTectonic);
			}
		}
		else if (!isVirtualMouseEvent && lookingObjectForTempGround != null)
		{
			lookingObjectForTempGround.gameObject.SetActive(true);
			lookingObjectForTempGround.iconSelected(this);
		}
		// The copy and the release listener are dropped in every branch, so the next press starts
		// from scratch.
		Object.Destroy(objectTempGround.gameObject);
		objectTempGround = null;
		NotificationCenter.getI.removeCallback(ClassGround.MOUSE_UP, startTectonic);
	}

	public override void setStartDisaster(bool isStartTimer = false, int timeWork = 10)
	{
		base.setStartDisaster(isStartTimer, timeWork);
		ClassAchievements.MakeAchiByName(ClassAchievements.USE_TECTONIC_H);
	}

	private void overTectonic(object sender)
	{
		// TECTONIC_OVER can come from any ground; only the one shifted here counts.
		if (groundTectonic == (sender as GameObject))
		{
			NotificationCenter.getI.removeCallback(ClassGroundTectonic.TECTONIC_OVER, overTectonic);
			if (isStarted)
			{
				setDeactivate();
			}
		}
	}

	public override void setTimer0()
	{
		base.setTimer0();
		// Needs groundTectonic, which only a press sets.
		groundTectonic.GetComponent<ClassGroundTectonic>().cancelTectonicDisaster();
	}

	public override void stop()
	{
		base.stop();
		removeListeners();
		setDisasterOver();
	}

	public override void setDeactivateByStartedOtherDisaster(ClassBaseIconDisaster classObjectStartedDisaster)
	{
		// Only ground-changing disasters cancel this one. A land, tectonic or
		// ClassTectonicDisasterUpDown disaster cancels it only when it targets the same ground,
		// while a ClassSeismaDisaster cancels it whatever its ground.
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
		// Only a started shift has a swinging background and a ground shift to undo.
		if (isStarted)
		{
			NotificationCenter.getI.removeCallback(ClassGroundTectonic.TECTONIC_OVER, overTectonic);
			ClassPicFon.PicFon.setStopSwing();
			groundTectonic.GetComponent<ClassGroundTectonic>().cancelTectonicDisaster();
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
		NotificationCenter.getI.removeCallback(ClassGroundTectonic.TECTONIC_OVER, overTectonic);
		NotificationCenter.getI.removeCallback(ClassGround.MOUSE_DOWN, mouseDown);
		NotificationCenter.getI.removeCallback(ClassGround.MOUSE_UP, startTectonic);
	}

	public override void destroy()
	{
		lookingObjectForTempGround = null;
		removeListeners();
		base.destroy();
	}
}
