using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    public static AudioManager audioPlay;
    public static AudioSound sounds;

    public enum AudioVol { BgMusic, Sfx, Button};

    public float bgmVol { get; private set; }
    public float sfxVol { get; private set; }

    private void Awake()
    {
        // The first instance becomes the shared one; later copies destroy themselves.
        if (audioPlay == null && sounds == null)
        {
            audioPlay = this;
            sounds = GetComponent<AudioSound>();

            //retrieve the SFX & BGM value stored in the device
            sfxVol = PlayerPrefs.GetFloat("SFX", 1);
            bgmVol = PlayerPrefs.GetFloat("BGM", 1);
        }
        else
        {
            Destroy(gameObject);
        }

        //dont destroy on load, the values of the volume stored in the system will be here
        DontDestroyOnLoad(gameObject);
    }

    public void PlaySound(AudioClip sound)
    {
        AudioSource source = sounds.sfxSource;
        if (sound != null && source != null)
        {
            source.volume = sfxVol;

            source.PlayOneShot(sound);
        }
        
    }

    public void PlayBGM(AudioClip sound, AudioSource control)
    {
        if (sound != null && control != null)
        {
            control.clip = sound;
            control.volume = bgmVol;
            control.Play();
        }
    }

    //a method to control volume of audio
    public void Volume(float volFloat, AudioVol selected)
    {
        switch (selected)
        {
            case AudioVol.BgMusic:
                bgmVol = volFloat;
                // Music volume is applied to the playing source at once; sfx volume is applied on
                // the next PlaySound.
                sounds.bgmSource.volume = bgmVol;
                break;
            case AudioVol.Sfx:
                sfxVol = volFloat;
                break;
        }

        //save the value of sfx & bgm
        PlayerPrefs.SetFloat("SFX", sfxVol);
        PlayerPrefs.SetFloat("BGM", bgmVol);
        PlayerPrefs.Save();
    }
}
