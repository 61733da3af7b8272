/*
 * Shows its object only when ClassFlags.IsKids is set, and hides it at start otherwise.
 */
using UnityEngine;

public class ClassTextKids : MonoBehaviour
{
	private void Start()
	{
		base.gameObject.SetActive(ClassFlags.IsKids);
	}
}
