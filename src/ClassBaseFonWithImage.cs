/*
 * At start, enlarges this object's scale by 9% when the screen is more than twice as wide as it is
 * tall. For example, 2340 by 1080 gives 2.17.
 */
using UnityEngine;

public class ClassBaseFonWithImage : MonoBehaviour
{
    void Start()
    {
        float width = Screen.width;
        float height = Screen.height;
        float WH = width / height;
        print("ClassBaseFonWithImage width=" + width + "   height=" + height + "   " + WH);
        if (WH > 2)
        {
            transform.localScale *= 1.09f;
        }
    }
}
