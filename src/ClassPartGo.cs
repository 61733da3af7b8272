/*
 * When stopAnimate runs, posts PartGo_FINISH carrying its GameObject, then destroys that object.
 */
using UnityEngine;

public class ClassPartGo : MonoBehaviour
{
    public static string PartGo_FINISH = "PartGo_FINISH";

    public void stopAnimate()
    {
        NotificationCenter.getI.postNotification(PartGo_FINISH, gameObject);
        DestroyObject(gameObject);
    }
}
