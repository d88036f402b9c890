/*
 * Holds the game's two audio sources and its clips as public fields set from outside, and picks
 * background music by scene name. ChangeBGM matches the name exactly against three scene names. It
 * passes the matching clip and bgmSource to the shared AudioManager.audioPlay instance, so that
 * instance must exist before ChangeBGM is called.
 */
using UnityEngine;

/// <summary>
/// Sits beside AudioManager and holds its audio sources and every clip the game plays.
/// </summary>
public class AudioSound : MonoBehaviour
{
    [Header("Audio sources")]
    [Tooltip("Source that plays the sound effects")]
    public AudioSource sfxSource;
    [Tooltip("Source that plays the background music")]
    public AudioSource bgmSource;

    [Header("Player sounds")]
    [Tooltip("Poke and second poke")]
    public AudioClip playerPoke;
    [Tooltip("Final poke")]
    public AudioClip playerMegaPoke;
    [Tooltip("Slash and second slash")]
    public AudioClip playerSlash;
    [Tooltip("Final slash")]
    public AudioClip playerMegaSlash;
    [Tooltip("Player takes damage")]
    public AudioClip playerHurt;
    [Tooltip("Game saved at the journal")]
    public AudioClip playerSave;
    [Tooltip("Player steps on a teleport tile")]
    public AudioClip playerTransport;

    [Header("Enemy sounds")]
    [Tooltip("Melee enemy attacks")]
    public AudioClip enemySlash;
    [Tooltip("Enemy is hit")]
    public AudioClip enemyHit;
    [Tooltip("Ranged enemy throws shurikens")]
    public AudioClip enemyShuriken;
    [Tooltip("Bomb enemy explodes")]
    public AudioClip enemyskullExplosion;
    [Tooltip("Boss sends a following skull")]
    public AudioClip enemyBossSSkull;
    [Tooltip("Boss fires a ring of skulls")]
    public AudioClip enemyBossFSkull;
    [Tooltip("Boss dies")]
    public AudioClip enemyBossDeath;

    [Header("Background music")]
    [Tooltip("Music of the main menu")]
    public AudioClip menuBGM;
    [Tooltip("Music of the village")]
    public AudioClip villageBGM;
    [Tooltip("Music of the dungeon")]
    public AudioClip dungeonBGM;

    //plays the music of the scene with that name; a scene without music keeps what is playing
    public void ChangeBGM(string sceneName)
    {
        // Matching is exact and case-sensitive, so "village" falls to default.
        switch (sceneName)
        {
            case "MainMenu":
                // Music always goes through bgmSource; sfxSource is never passed from here.
                AudioManager.audioPlay.PlayBGM(menuBGM, bgmSource);
                break;
            case "Village":
                AudioManager.audioPlay.PlayBGM(villageBGM, bgmSource);
                break;
            case "Dungeon":
                AudioManager.audioPlay.PlayBGM(dungeonBGM, bgmSource);
                break;
            default:
                break;
        }
    }
}
