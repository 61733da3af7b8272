using UnityEngine;

/// <summary>
/// Empty behaviour with no work in Start or Update.
/// </summary>
public class ClassObjGrad2 : MonoBehaviour
{

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
