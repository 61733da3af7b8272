using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes, after a short fade on unscaled time when asked, and remembers the scene left so
/// the shop's back buttons can return to it.
/// </summary>
public class ClassFade : MonoBehaviour {
	public static bool Fading = false;
	/// <summary>
	/// The scene to go back to from the shop: its name, or empty for a level, which is then kept
	/// in NumLastLevel by its build index.
	/// </summary>
	public static string NameLastLevel = string.Empty;
	public static int NumLastLevel;

	static string SHOP = "Shop";
	static float TimeFade = 0.3f;

	static ClassFade m_instance;

	/// <summary>
	/// A hidden object kept across loads runs the fade and hears when a scene has loaded.
	/// </summary>
	static ClassFade Instance {
		get {
			if (m_instance == null) {
				GameObject go = new GameObject("ClassFade");
				DontDestroyOnLoad(go);
				m_instance = go.AddComponent<ClassFade>();
			}
			return m_instance;
		}
	}

	/// <summary>
	/// An empty name means the scene left was a level: it is loaded by its saved index.
	/// </summary>
	public static void LoadLevel(string name, bool isFade = true) {
		if (name == string.Empty) {
			LoadLevelByInd(NumLastLevel, isFade);
			return;
		}
		StartLoad(name, -1, isFade);
	}

	public static void LoadLevelByInd(int index, bool isFade = true) {
		StartLoad(null, index, isFade);
	}

	/// <summary>
	/// Requests made while a load is under way are ignored. Leaving the shop keeps the scene saved
	/// on the way in, so its back buttons still return there.
	/// </summary>
	static void StartLoad(string name, int index, bool isFade) {
		if (Fading) {
			return;
		}
		Fading = true;

		Scene active = SceneManager.GetActiveScene();
		if (active.name != SHOP) {
			// Levels are build indices 1..CountLevels; they are remembered by index.
			if (active.buildIndex >= 1 && active.buildIndex <= ClassFlags.CountLevels) {
				NameLastLevel = string.Empty;
				NumLastLevel = active.buildIndex;
			} else {
				NameLastLevel = active.name;
			}
		}

		if (isFade) {
			Instance.StartCoroutine(Instance.fadeAndLoad(name, index));
		} else {
			Instance.load(name, index);
		}
	}

	/// <summary>
	/// Unscaled time, so the fade also runs from the pause menu.
	/// </summary>
	IEnumerator fadeAndLoad(string name, int index) {
		yield return new WaitForSecondsRealtime(TimeFade);
		load(name, index);
	}

	void load(string name, int index) {
		Time.timeScale = 1;
		if (name != null) {
			SceneManager.LoadScene(name);
		} else {
			SceneManager.LoadScene(index);
		}
	}

	void Awake() {
		SceneManager.sceneLoaded += sceneLoaded;
	}

	void sceneLoaded(Scene scene, LoadSceneMode mode) {
		Fading = false;
	}

	/// <summary>
	/// Only a reset of the whole game destroys the kept object; no load is pending then.
	/// </summary>
	void OnDestroy() {
		SceneManager.sceneLoaded -= sceneLoaded;
		Fading = false;
		m_instance = null;
	}
}
