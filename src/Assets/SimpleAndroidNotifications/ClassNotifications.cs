/*
 * Declares three private string keys and an empty Start, so attaching this component adds no
 * behavior of its own.
 */
namespace Assets.SimpleAndroidNotifications {
    using UnityEngine;


    public class ClassNotifications : MonoBehaviour {
        private static string NOTIFY = "NOTIFY";
        private static string IS_WAS_CANCEL_NOTIFY = "IS_WAS_CANCEL_NOTIFY";
        private static string IS_WAS_SET_NOTIFY3 = "IS_WAS_SET_NOTIFY3";

        public void Start() {
        }
    }

}
