/*
 * Tints both buttons to 80% grey when this object is selected. Both return to white when a pointer
 * press on it is released.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClassButClickIconSelector : MonoBehaviour,ISelectHandler,IPointerUpHandler
{

    public Button butOpen;
    public Button butPassed;

    public void OnPointerUp(PointerEventData eventData)
    {
        butOpen.image.color = Color.white;
        butPassed.image.color = Color.white;
    }

    public void OnSelect(BaseEventData eventData)
    {
        butOpen.image.color = new Color(0.8f,0.8f,0.8f);
        butPassed.image.color = new Color(0.8f, 0.8f, 0.8f);
    }
}
