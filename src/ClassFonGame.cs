using UnityEngine;

/// <summary>
/// Background that only logs mouse presses.
/// </summary>
public class ClassFonGame : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void OnMouseDown()
	{
		print("ClassFonGame OnMouseDown");
	}
}
