/*
 * Rolls a ball under keyboard control and drives the scene around it. Update applies torque and
 * jumps while grounded, or a weaker sideways push in the air. LateUpdate eases the camera and zoom
 * toward the ball, drifts light and material toward a colour re-picked every four seconds, and
 * feeds the position and speed to global vegetation shader values.
 */
using UnityEngine;
using System;

public class SimpleBallScript : MonoBehaviour {

	public Camera Cam;
	public Transform CamTransform;
	public float CameraLerpSpeed = 1;
	public float LerpDistanceMultiplier = 1;
	public float ZoomDistanceMultiplier = 1;
	public float ZoomLerpSpeed = 1;

	public float Speed = 5;
	public float JumpHeight = 5;

	public float FadingFallOff = 5;
	public float VegetationAffectDist = 2;
	public float VegetationBendamount = 2;

	private Transform myTransform;
	public Rigidbody2D rigid;
	private float NextBrightness;
	public Light Light;
	public MeshRenderer renderer;

	private Material material;

	/// <summary>
	/// Grounded means a downward ray, from just below the ball to three radii from the centre, hits
	/// some collider; starting below keeps it off the ball's own collider. IsGrounded2 shows the
	/// last result.
	/// </summary>
	private bool IsGrounded{
		get{
			RaycastHit2D hit = Physics2D.Raycast ((Vector2)myTransform.position - Vector2.up * circle.radius * 1.01f, -Vector2.up, circle.radius*1.99f);
			IsGrounded2 = hit.collider != null;
			return IsGrounded2;
		}
	}

	void Awake(){
		// Casting Ticks to int keeps only the low 32 bits as the seed.
		UnityEngine.Random.seed =(int) DateTime.Now.Ticks;
		myTransform = GetComponent<Transform> ();

		// The material is copied and assigned back, so the illumination and colour writes in
		// LateUpdate touch only this renderer.
		material = new Material (renderer.material);
		renderer.material = material;
	}

	void Update(){
		if (IsGrounded) {

			// The torque is negated, so positive horizontal input spins the ball clockwise and
			// rolls it right.
			rigid.AddTorque (Input.GetAxis ("Horizontal") * -Speed);

			if (Input.GetKeyDown (KeyCode.UpArrow) || Input.GetKeyDown (KeyCode.W)) {
				rigid.AddForceAtPosition (Vector2.up * JumpHeight, myTransform.position);
			}
		} else {
			rigid.AddForce(new Vector2 (Input.GetAxis ("Horizontal") * Speed * 0.5f, 0));
		}
	}

	void LateUpdate(){
		float fltDistance = Vector2.Distance (CamTransform.position, myTransform.position);

		// The blend factor grows with distance: a delta of 0.02, speed 1 and distance 3 close 0.06
		// of the gap per frame.
		Vector2 v = Vector2.Lerp (CamTransform.position, myTransform.position, Time.smoothDeltaTime * CameraLerpSpeed * (fltDistance * LerpDistanceMultiplier));
		Cam.orthographicSize = Mathf.Lerp (Cam.orthographicSize, 5 + fltDistance * ZoomDistanceMultiplier, ZoomLerpSpeed);
		CamTransform.position = new Vector3(v.x, v.y, CamTransform.position.z);

		Light.range = Mathf.Lerp (GetComponent<Light> ().range, NextBrightness, Time.smoothDeltaTime * 0.3f);
		material.SetFloat ("_Illumination", Light.range * 0.3f);

		Color c = Color.Lerp (GetComponent<Light> ().color, TargetColor 
			, Time.smoothDeltaTime * 0.3f);
		Light.color = c;
		material.color = c;
	
		if (TimeNextTick <= 0) {
			TargetColor = ColorChoices [UnityEngine.Random.Range (0, ColorChoices.Length)];
			// Integer Range excludes its maximum, so brightness runs from 5 to 19; ColorChoices
			// needs at least one entry by then.
			NextBrightness = 5+UnityEngine.Random.Range (0, 15);
			TimeNextTick = 4;
		}
		TimeNextTick -= Time.deltaTime;

		Shader.SetGlobalFloat ("_fallOff", FadingFallOff);
		Shader.SetGlobalVector ("_obstacle", myTransform.position);
		Shader.SetGlobalFloat ("_affectDist",VegetationAffectDist );
		// The bend scales with velocity.x times 0.1, capped at 1: at 4 units per second the factor
		// is 0.4.
		Shader.SetGlobalFloat ("_bendAmount", VegetationBendamount*Mathf.Min(rigid.velocity.x*0.1f,1));
	}

	public Color[] ColorChoices;
	public float TimeNextTick;

	private Color TargetColor;

	public CircleCollider2D circle;
	public bool IsGrounded2 = false;
}
