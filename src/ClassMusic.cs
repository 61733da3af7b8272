/*
 * Plays background music through one AudioSource that is created on first use and kept across
 * scene loads. The source is routed to the mixer's music group, and muting is done on the mixer
 * instead of on the source.
 */
using UnityEngine;
using UnityEngine.Audio;

public class ClassMusic : MonoBehaviour {
    static string NameCurrentMus = string.Empty;

    AudioSource audioSours;

    static ClassMusic Music = null;

    /// <summary>
    /// The first access creates the GameObject; AddComponent runs Awake at once, so audioSours
    /// exists before Instance returns.
    /// </summary>
    static ClassMusic Instance {
        get {
            if (Music == null) {
                GameObject go = new GameObject("ClassMusic");
                Music = go.AddComponent<ClassMusic>();
            }
            return Music;
        }
    }



    public static void SetIsMute(bool isMute) {
        if (isMute) {
            // -80 dB is the mixer's floor and is effectively silent; 0 dB leaves the music
            // unattenuated.
            ClassSound.Mixer.SetFloat("musicValume", -80f);
        } else {
            ClassSound.Mixer.SetFloat("musicValume", 0f);
        }
    }

    void Awake() {
        DontDestroyOnLoad(this);
        audioSours = gameObject.AddComponent<AudioSource>();
    }


    public static void PlayMusic(AudioClip clip, float volume = 1f, bool isLooping = true) {

        // Asking for the clip that is already assigned does nothing, not even a volume or loop
        // change, so repeated calls do not restart the track.
        if (clip != Instance.audioSours.clip) {
            Instance.audioSours.Stop();
            Instance.audioSours.clip = clip;
            Instance.audioSours.volume = volume;
            Instance.audioSours.loop = isLooping;
            Instance.audioSours.Play();

            Instance.audioSours.outputAudioMixerGroup = ClassSound.Mixer.FindMatchingGroups("music")[0];
        }
    }

    public static void PlayMusicByName(string nameMusic, float volume = 1f, bool isLooping = true) {
        AudioClip soundCl = ClassSound.GetAudioclipByName(nameMusic);
        PlayMusic(soundCl, volume, isLooping);
    }




    public static void StopMusic() {
        if (Instance.audioSours.clip != null) {
            Instance.audioSours.Stop();
            // Clearing the clip lets a later PlayMusic call with the same clip start it again.
            Instance.audioSours.clip = null;
        }

    }







}
