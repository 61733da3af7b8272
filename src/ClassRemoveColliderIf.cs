using UnityEngine;

//убирает collider если в триген входит указаный объект 
public class ClassRemoveColliderIf : ClassBaseGameObject {

    public GameObject objInTrigger;

    //проверяет on trigger stay на указанном объекте и запускает удаление если удалить
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject == objInTrigger)
        {
            isLive = false;
        } 
    }
}
