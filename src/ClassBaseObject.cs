/*
 * Base Start deactivates the object according to the build flags, so subclasses that override
 * Start must call base.Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassBaseObject : MonoBehaviour
{
    public ClassBaseObject() { }

    public bool isHideIfKids = false;

    public bool isHideIfRegular = false;

    public bool isHideIfXiaomi = false;

    public virtual void Start()
    {
        // Flags are checked in order, so IsKids wins over IsXiaomi, and isHideIfRegular applies
        // only when neither flag is set.
        if(ClassFlags.IsKids)
        {
            if(isHideIfKids)
            {
                gameObject.SetActive(false);
            }
        }
        else if (ClassFlags.IsXiaomi)
        {
            if (isHideIfXiaomi)
            {
                gameObject.SetActive(false);
            }
        }
        else
        if(isHideIfRegular)
        {
            gameObject.SetActive(false);
        }
    }
}
