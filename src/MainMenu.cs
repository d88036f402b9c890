using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The first scene's buttons and sliders: start a new game, continue a saved one, set the volumes.
/// </summary>
public class MainMenu : MonoBehaviour
{
    [Tooltip("Scene a new or continued game starts in")]
    public string firstLevel = "Village";
    [Tooltip("Slider that sets the music volume")]
    public Slider musicSlider;
    [Tooltip("Slider that sets the sound effects volume")]
    public Slider sfxSlider;

    private void Start()
    {
        //the sliders show the volumes kept on the device
        musicSlider.value = AudioManager.audioPlay.bgmVol;
        sfxSlider.value = AudioManager.audioPlay.sfxVol;
        AudioManager.sounds.ChangeBGM(SceneManager.GetActiveScene().name);
    }

    public void NewGame()
    {
        SceneManager.LoadScene(firstLevel);
        AudioManager.sounds.ChangeBGM(firstLevel);
    }

    public void Continue()
    {
        //UImanager reads this once the level starts and loads the saved game
        GameSaver.loading = true;
        NewGame();
    }

    public void MusicVolume(float volume)
    {
        AudioManager.audioPlay.Volume(volume, AudioManager.AudioVol.BgMusic);
    }

    public void SfxVolume(float volume)
    {
        AudioManager.audioPlay.Volume(volume, AudioManager.AudioVol.Sfx);
    }
}
