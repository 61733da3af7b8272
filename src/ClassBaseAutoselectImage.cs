/*
 * In Awake, replaces the image's sprite with one loaded from Resources under folder. Its name
 * comes from ClassGameManager's mapping of the current sprite name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassBaseAutoselectImage : MonoBehaviour
{
    public Image ImageAutoSelect;
    public string folder = "";

    void Awake()
    {
        string nameImase = ImageAutoSelect.sprite.name;
        ImageAutoSelect.sprite = Resources.Load<Sprite>(folder + 
            ClassGameManager.Instance.getRealNameImageForDevice(nameImase));
    }
}
