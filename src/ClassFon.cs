using UnityEngine;

/// <summary>
/// Empty placeholder behaviour; it has no effect beyond being attached.
/// </summary>
public class ClassFon : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
