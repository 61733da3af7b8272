/*
 * Loading screen that swaps its image for a device-specific sprite and, at random 0.5 to 3.5 s
 * intervals, plays one thunder animation picked at random.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassPicLoading : MonoBehaviour {
    public ClassAnimGrozaInMainMenu[] arrAnimGroza;
    private Vector2 worldScreenSize;
    private int countAnim = 0;

    void Awake()
    {
        Image fon = GetComponent<CanvasRenderer>().GetComponent<Image>();
        string bufName = fon.mainTexture.name;
        fon.sprite = Resources.Load<Sprite>(ClassGameManager.Instance.getRealNameImageForDevice(bufName));
    }

    // Use this for initialization
    void Start () {
        countAnim = arrAnimGroza.Length;
        worldScreenSize = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        Invoke("startAnim", Random.Range(0.5f, 3.5f));
    }

    private void startAnim() {
        // The integer Random.Range excludes the upper bound, so the index stays inside the array.
        int n = Random.Range(0,countAnim);
        ClassAnimGrozaInMainMenu groza = arrAnimGroza[n];
        groza.playAnimate();
        Invoke("startAnim",Random.Range(0.5f, 3.5f));
    }
}
