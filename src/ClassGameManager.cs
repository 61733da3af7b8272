/*
 * Lazily creates one shared manager that decides once whether the device is low-end, which selects
 * between plain and "_low" image names.
 */
using UnityEngine;
using UnityEngine.Profiling;
using UnityEngine.SceneManagement;


public class ClassGameManager {

	public int aaa;

	static ClassGameManager m_instance = null;

	public bool isLowDevice = true; // f for cloud images

	public ClassGameManager()
	{
		
	}

	public static ClassGameManager Instance
    {
		get {
			if(m_instance == null)
            {
				m_instance = new ClassGameManager();
				m_instance.Awake();
			}

			return m_instance;
		}
	}

	/// <summary>
	/// On low devices "cloud" becomes "cloud_low"; otherwise every "_low" is stripped.
	/// </summary>
	public string getRealNameImageForDevice(string n) {
		if (!isLowDevice) {
			n = n.Replace ("_low", string.Empty);
		} 
		else {
			if (!n.EndsWith ("_low")) {
				n += "_low";
			}
		}

		return n;
	}

    private void Awake() {
        m_instance = this;

        // && binds tighter than ||, so the device is low if the maximum texture size is exactly
        // 2048, or if both screen sides are under 960.
        if (SystemInfo.maxTextureSize == 2048 || Screen.width < 960 && Screen.height < 960)
        {
            Debug.Log("ClassGameManager isLowDevice=true");
            isLowDevice = true;
        }
        else
        {
            Debug.Log("ClassGameManager isLowDevice=false");
            isLowDevice = false;
        }
    }
}
