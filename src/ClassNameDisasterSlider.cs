/*
 * Shows a disaster name on an overlay that is created on first use, and shifts the text right when
 * its left edge would fall under the disaster icons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

    

public class ClassNameDisasterSlider : MonoBehaviour {

    public Text textDisaster;
    private Vector3 startPosText1;
    private Vector3 startPosText2;
    private static ClassNameDisasterSlider m_instance;

    /// <summary>
    /// Creates the overlay prefab, takes the component from Canvas/panel and calls Awake on it
    /// directly, so the text is set up before the first show.
    /// </summary>
    public static ClassNameDisasterSlider Instance {
        get {
            if (m_instance == null) {
                GameObject goNMC = (GameObject)Instantiate(Resources.Load("nameDisaterInGame"));
                Transform canvas = goNMC.transform.Find("Canvas");
                m_instance = canvas.transform.Find("panel").GetComponent<ClassNameDisasterSlider>();
                m_instance.Awake();
            }
            return m_instance;
        }
    }

    void Awake() {
        m_instance = this;
        textDisaster.enabled = false;
        textDisaster.text = string.Empty;
        startPosText1 = textDisaster.GetComponent<Transform>().position;
        
    }

	public void show(string nameDisaster) {
        // Each show starts from the saved position, so shifts do not pile up across calls.
        textDisaster.GetComponent<Transform>().position = startPosText1;
        textDisaster.enabled = true;
        textDisaster.text = nameDisaster;

        if (ClassFlags.IsXiaomi) {
            textDisaster.fontSize = 60;
        }
        

        // Treats the text as centered at x = 0 and converts its preferred width with a factor of
        // 100: a width of 400 gives a left edge of -2.
        float leftNamesX = (0f - textDisaster.preferredWidth / 2f)/100f;
        float rightIconsX = ClassIconController.RightXIcons;
        // With RightXIcons at -1.5 and a left edge of -2, the text moves 0.5 to the right. A left
        // edge already right of the icons keeps the start position.
        if (leftNamesX < rightIconsX) { //сдвиг вправо
            float shiftX = rightIconsX - leftNamesX;
            Vector3 shiftedPos = startPosText1;
            shiftedPos.x += shiftX ;
            textDisaster.GetComponent<Transform>().position = shiftedPos;

        }


    }




    public void hide() {
        textDisaster.enabled = false;
        textDisaster.text = string.Empty;
    }
}
