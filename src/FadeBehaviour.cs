/*
 * Drives a fade image through the Animator bool "Fading": FadeIn sets it and FadeOut clears it.
 * The coroutines wait for the image alpha to reach exactly 0 or 1, then hide the image or load the
 * game-over scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FadeBehaviour : MonoBehaviour
{
    [HideInInspector]
    public Image fade;

    Animator fadeAnim;
    string gameOver = "GameOver";

    private void Start()
    {
        fade = GetComponent<Image>();
        fadeAnim = GetComponent<Animator>();
    }

    public void FadeIn()
    {
        fadeAnim.SetBool("Fading", true);
    }

    public void FadeOut()
    {
        // The image is switched back on first because DisableFade and RealFadeIn turn it off.
        fade.enabled = true;
        fadeAnim.SetBool("Fading", false);
    }

    public void DisableFade()
    {
        fade.enabled = false;
    }

    public IEnumerator RealFadeIn()
    {
        fadeAnim.SetBool("Fading", true);
        yield return new WaitUntil(() => fade.color.a == 0);
        fade.enabled = false;
    }

    public IEnumerator FadeInDeath()
    {
        FadeOut();
        yield return new WaitUntil(() => fade.color.a == 1);
        SceneManager.LoadScene(gameOver);
    }
}
