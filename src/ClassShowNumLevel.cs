using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClassShowNumLevel : MonoBehaviour
{

    public Text textLevel;
    public Text textLevelBlack;
    // Use this for initialization
    void Start()
    {
        string bufStr = ClassLevelController.NumLevel.ToString();
        // Both labels get the same text; one is the dark copy under the other.
        textLevel.text = "L-" + bufStr;
        textLevelBlack.text = "L-" + bufStr;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
