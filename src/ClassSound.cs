/*
 * Wraps one playing sound per GameObject. Each instance adds an AudioSource routed to the mixer's
 * sound group and joins the static ArrSounds list in Start, so it can be paused and resumed with
 * all the others. It leaves the list in OnDestroy. Sounds flagged to be destroyed after playing
 * remove themselves once playback ends unless paused. fading lowers the volume in steps and can
 * destroy the sound at zero. Muting works through an exposed mixer parameter and is saved in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Audio;

public class ClassSound : MonoBehaviour
{
    //для того чтобы можно бвло остановить все звуки
    public static List<ClassSound> ArrSounds = new List<ClassSound>();

    /// <summary>
    /// Loaded from Resources the first time the class is used.
    /// </summary>
    public static AudioMixer Mixer = Resources.Load("MyAudioMixer") as AudioMixer;

    /// <summary>
    /// Clip names are relative to this folder, so magic1 loads Sounds/magic1.
    /// </summary>
    private static string path="Sounds/";

    public AudioSource audioSours;
    private bool isDestroyAfterOver;
    private bool isPaused;



    private float volumeSound;
    bool isDestroyIf0Volume;
    float fadingStep = 0.05f;

    void Start()
    {
        // Registration waits for Start, so a sound created in the current frame is not yet reached
        // by SetPauseAll or SetContinueAll.
        ArrSounds.Add(this);
    }
    //----------------- Методы инициализации
    static public ClassSound Init(string nameClip,GameObject parent=null)
    {
        AudioClip bufClip = GetAudioclipByName(nameClip);
        // A missing clip returns null without creating any object.
        if (bufClip == null)
        {
            return null;
        }
        GameObject bufObj = new GameObject("sound_" + bufClip.name);
        ClassSound buf = bufObj.AddComponent<ClassSound>();
        buf.audioSours = buf.gameObject.AddComponent<AudioSource>();
        buf.audioSours.clip = bufClip;
        // The first mixer group matching sound is used.
        buf.audioSours.outputAudioMixerGroup = ClassSound.Mixer.FindMatchingGroups("sound")[0];
        if (parent != null)
        {
            buf.transform.SetParent(parent.transform);
        }
        return buf;
    }

    static public ClassSound InitByAudioClip(AudioClip clip, GameObject parent = null)
    {
        if (clip == null)
        {
            return null;
        }
        GameObject bufObj = new GameObject("sound_" + clip.name);
        ClassSound buf = bufObj.AddComponent<ClassSound>();
        buf.audioSours = buf.gameObject.AddComponent<AudioSource>();
        buf.audioSours.clip = clip;
        buf.audioSours.outputAudioMixerGroup = ClassSound.Mixer.FindMatchingGroups("sound")[0];
        if (parent != null)
        {
            buf.transform.SetParent(parent.transform);
        }
        return buf;
    }


    /// <summary>
    /// Unlike play, this defaults to destroying the sound once it has finished.
    /// </summary>
    static public ClassSound InitAndPlay(string nameClip, float volume = 0.5f, bool isDestroyAfterOver = true, bool isLoop = false)
    {
        ClassSound audio = Init(nameClip);
        audio.play(volume, isDestroyAfterOver, isLoop);
        return audio;
    }

    static public ClassSound InitByAudioClipAndPlay(AudioClip clip, float volume = 0.5f, bool isDestroyAfterOver = true, bool isLoop = false)
    {
        ClassSound audio = InitByAudioClip(clip);
        audio.play(volume, isDestroyAfterOver, isLoop);
        return audio;
    }

    static public AudioClip GetAudioclipByName(string nameClip)
    {
        return Resources.Load(path + nameClip) as AudioClip;
    }

    //----------------- END Методы инициализации





    static public void SetIsMute(bool isMute)
    {
        // -80 dB on the exposed soundsValume parameter silences the group; the saved value 1 means
        // muted and 0 means unmuted.
        if (isMute)
        {
            Mixer.SetFloat("soundsValume", -80);
            PlayerPrefs.SetInt(ClassButSound.SOUND_IDSAVE, 1);
        }
        else
        {
            Mixer.SetFloat("soundsValume", 1);
            PlayerPrefs.SetInt(ClassButSound.SOUND_IDSAVE, 0);
        }
    }

    public void play(float volume = 0.5f, bool isDestroyAfterOver = false, bool isLoop = false)
    {
        this.isDestroyAfterOver = isDestroyAfterOver;
        audioSours.volume = volume;
        audioSours.loop = isLoop;
        audioSours.Play();
    }

    public void setVolume(float volume = 0.5f)
    {
        volumeSound = volume;
        audioSours.volume = volumeSound;
    }

    public void setStop()
    {
        audioSours.Stop();
    }

    public void setPause()
    {
        // Only a sound that is playing is marked paused, which keeps FixedUpdate from destroying
        // it while it waits.
        if (audioSours.isPlaying)
        {
            audioSours.Pause();
            isPaused = true;
        }
    }

    public void setContinue()
    {
        audioSours.UnPause();
        isPaused = false;
    }


    public static void SetPauseAll()
    {
        foreach (ClassSound item in ArrSounds)
        {
            item.setPause();
        }
    }

    public static void SetContinueAll()
    {
        foreach (ClassSound item in ArrSounds)
        {
            item.setContinue();
        }
    }


    public void fading(bool isDestroyIf0Volume = false,float step = 0.05f)
    {
        this.fadingStep = step;
        this.isDestroyIf0Volume = isDestroyIf0Volume;
        // A zero delay runs the first step on the next frame rather than right away.
        Invoke("actionFading",0);
    }

    private void actionFading()
    {
        // From volume 0.5 with step 0.05 it takes about ten steps, 0.05 s apart, to reach zero.
        if ((audioSours.volume-= fadingStep) > 0)
        {
            Invoke("actionFading", 0.05f);
        }
        else
        {
            audioSours.Stop();
            // Restores the volume last given to setVolume.
            audioSours.volume = volumeSound;

            if (isDestroyIf0Volume)
            {
                DestroyObject(gameObject);
            }
        }
    }


    private void FixedUpdate()
    {
        //если удалиться после запуска и звук не успел отыграть то удаляем звук иначе много ресурсов будет использоваться 
        // A paused sound also reports not playing, so it is kept until resumed.
        if (isDestroyAfterOver && !audioSours.isPlaying && !isPaused)
        {
            DestroyObject(gameObject);
        }
    }
    //Останавливаем звук перед удалением
    void OnDestroy()
    {
        // Stops playback, removes the AudioSource and takes the sound out of ArrSounds so the
        // global pause and resume skip it.
        setStop();
        Destroy(audioSours);
        audioSours = null;
        ArrSounds.Remove(this);
    }
}
