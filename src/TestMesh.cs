/*
 * Turns the points of this object's EdgeCollider2D into a filled mesh plus a LineRenderer outline
 * kept on a separate object named after this one. Start builds both in edit and play mode. In play
 * mode it also sets the rigidbody modes and swaps the edge collider for a PolygonCollider2D with
 * the same points. In edit mode, Update rebuilds the mesh every frame, so point edits show live.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class TestMesh : MonoBehaviour {

	MeshFilter filter;
	Mesh msh;
	int ind;
	EdgeCollider2D eC;
	Vector2[] vertices2D;
	public Material mat;
	public Vector3 lineDelta;
	/// <summary>
	/// Static, so it is shared by every instance: 0.03 s after any instance starts in play mode,
	/// later play-mode Starts return at once until some instance's OnDestroy clears it.
	/// </summary>
	static bool isStart = false;
	public float width_Line = 0.08F;
	public bool isContinous = false;
	public bool isNoPhysic = false;

	GameObject myLine = null;
	LineRenderer lr;
	Mesh s;
	Vector3[] verticesLines;

	void Start() {
		
		if (Application.isPlaying && isStart) {
			return;
		}

		if (Application.isPlaying) {
			Rigidbody2D rigid = this.GetComponent<Rigidbody2D > ();
			if (rigid != null) {
				if (isContinous) {
					rigid.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
				} else {
					rigid.collisionDetectionMode = CollisionDetectionMode2D.Discrete;
				}
				rigid.sleepMode = RigidbodySleepMode2D.StartAsleep;
			}
		}

		// Looking the line object up by name reuses one left by an earlier Start instead of
		// creating another.
		myLine = GameObject.Find (base.name+"_line");
		if (myLine == null) {
			myLine = new GameObject ();
			myLine.name = base.name+"_line";
			myLine.AddComponent<LineRenderer> ();
			lr = myLine.GetComponent<LineRenderer> ();
			lr.material = mat;
			Color[] c = {new Color(0.2F, 0.4F, 0.4F, 0.9F), new Color(0.2F, 0.4F, 0.4F, 0.9F)};
			lr.SetColors (c[0], c[1]);
			lr.SetWidth (0.12F, 0.12F);
			lr.sortingLayerName = "lineRock";
		} else {
			lr = myLine.GetComponent<LineRenderer> ();
			lr.SetWidth (0.12F, 0.12F);
		}
			
		if (this.GetComponent<MeshFilter>() == null) {
			this.gameObject.AddComponent<MeshFilter> ();
		}
		filter = this.GetComponent<MeshFilter>();

		if (this.GetComponent<MeshRenderer>() == null) {
			this.gameObject.AddComponent<MeshRenderer> ();
		}
		s = new Mesh ();
		filter.sharedMesh = s;
		msh = filter.sharedMesh;

		msh.Clear ();
		filter.GetComponent<Renderer> ().sharedMaterial = mat;

		this.GetComponent<MeshRenderer> ().sortingLayerName="rock";

		// eC must exist here, because buildMesh reads its points.
		eC = GetComponent <EdgeCollider2D>();
		buildMesh ();
		drawLine (verticesLines);

		StartCoroutine (setIsStart());

		if (Application.isPlaying) {
			// This runs after buildMesh, which reads eC. The filled PolygonCollider2D replaces the edge
			// collider.
			PolygonCollider2D pC = this.gameObject.AddComponent<PolygonCollider2D> ();
			pC.points = eC.points;
			DestroyObject (eC);
		}
	}

	IEnumerator setIsStart() {
		yield return new WaitForSeconds (0.03F);
		isStart = true;
	}

	void Update() {
		if (Application.isPlaying) return;

		if (s == null)
			return;

		buildMesh ();


	}

	private void buildMesh() {
		vertices2D = eC.points;
		Vector3[] vertices = new Vector3[vertices2D.Length];

		verticesLines = new Vector3[vertices2D.Length];

		for (int i = 0; i < vertices.Length; i++) {
			vertices[i] = new Vector3(vertices2D[i].x, vertices2D[i].y, 0);

			// Outline points are the local points shifted by the world position and lineDelta,
			// ignoring rotation and scale: point (1,2), position (10,0,0) and lineDelta (0,0.1,0)
			// give (11,2.1,0).
			verticesLines[i] = vertices[i]+this.transform.position + this.lineDelta;
		}

		drawLine (verticesLines);
		Triangulator tr = new Triangulator (vertices2D);
		int[] indices = tr.Triangulate ();
		Vector3[] normals = new Vector3[vertices2D.Length];
		Vector2[] uvs = new Vector2[vertices2D.Length];
		for (int i = 0; i < vertices2D.Length; i++) {
			normals [i] = Vector3.back;
			// UVs are the local points times 0.3, so (10,5) maps to (3,1.5).
			uvs [i] = vertices2D [i] * 0.3F;
		}

		// Clearing first keeps the old triangle list from referring to vertices that a new,
		// shorter array lacks.
		msh.Clear ();
		msh.vertices = vertices;
		msh.normals = normals;
		msh.uv = uvs;
		msh.triangles = indices;


		msh.RecalculateNormals ();
		msh.RecalculateBounds ();

	}

	private void drawLine(Vector3[] arrPoints) {
		// The count is set before the positions so it matches arrPoints; the 0.1 width overrides
		// the 0.12 set in Start.
		lr.SetVertexCount (arrPoints.Length);
		lr.SetPositions (arrPoints);
		lr.SetWidth (0.1F, 0.1F);
	}

	private bool AreEqual(Vector2 a, Vector2 b) {
		return a.x == b.x && a.y == b.y;
	}

	void OnDestroy(){
		// In the editor, DestroyImmediate is needed. In play mode, isStart is reset and the line is
		// destroyed at the end of the frame.
		if (!Application.isPlaying) {
			DestroyImmediate (lr);
			DestroyImmediate (myLine);
		} else {
			isStart = false;
			Destroy (myLine);
		}

	}
}
