/*
 * Title logo of the menu. It swaps in the alternate logo when the Xiaomi flag is set, starts menu
 * music 1.2 s after Start, and on each video-menu button notification moves between its start
 * position and the origin.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassNameMenu : ClassBasePartStory {
    Vector3 startPos;
    public Canvas cnvs;

    public Image nameGame;

    public GameObject nameGameChine;

    public static ClassNameMenu NameMenu = null;

    public AudioClip soundMeteorStart;
    public AudioClip soundMeteorBoom;


    public override void Start() {
        base.Start();

        if (ClassFlags.IsXiaomi) {
            nameGameChine.SetActive(true);
            nameGame.enabled = false;
        }

        startPos = transform.position;
        easeType = iTween.EaseType.easeOutBounce;
        Invoke(nameof(startSound),1.2f);

        NameMenu = this;
        NotificationCenter.getI.addCallback(ClassButtonVideoMenu.ButtonVideoMenuClicked, buttonVideoMenuClicked);
    }

    public virtual void buttonVideoMenuClicked(object e) {
        // Toggles by an exact comparison of y with zero: at the origin it returns to startPos,
        // anywhere else it jumps to the origin.
        if (transform.position.y == 0) {
            transform.position = startPos;
        } else {
            transform.position = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// The point lies above the top of the screen by 1.2 times the rect height divided by 100.
    /// </summary>
    public override Vector3 getPointOutOfScreen() {
        float hgh = GetComponent<RectTransform>().rect.size.y / 100;
        float y = worldScreenSize.y + hgh * 1.2f;
        return new Vector3(transform.position.x, y, transform.position.z);
    }

    /// <summary>
    /// Both branches play the music; only the stored flag alternates between 0 and 1.
    /// </summary>
    void startSound() {
        int isNeedPlay = PlayerPrefs.GetInt("MNumMusMenu");
        if (isNeedPlay == 0) {
            PlayMusic();
            PlayerPrefs.SetInt("MNumMusMenu", 1);
        } else {
            PlayMusic();
            PlayerPrefs.SetInt("MNumMusMenu", 0);
        }
    }

    public static void PlayMusic() {
        if (NameMenu != null) {
            ClassMusic.PlayMusicByName("musMenu", 1f);
        }
    }

    /// <summary>
    /// Clears the static reference and the callback, so PlayMusic stops playing once the menu is
    /// gone.
    /// </summary>
    public override void destroy() {
        NameMenu = null;
        NotificationCenter.getI.removeCallback(ClassButtonVideoMenu.ButtonVideoMenuClicked, buttonVideoMenuClicked);
        base.destroy();
    }
}
