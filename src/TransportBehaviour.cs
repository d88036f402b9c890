using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits on the player object and survives scene loads, so the coroutines started here can place the
/// player in the next scene.
/// </summary>
public class TransportBehaviour : MonoBehaviour
{

    TeleTile pos;
    Vector3 tilePos;
    float playerFadeIn;
    float teleportOffSet = 0.3f;
    float startDelay = 0.1f;


    GameObject canvas;
    FadeBehaviour fadePanel;
    PlayerBehaviour player;
    BoxCollider2D playerBc2d;
    string previousLvl;
    UImanager uiManager;


    void Start()
    {
        //make the transport wont be destroy, so it can keep going into the destination scene after
        DontDestroyOnLoad(this);

        //get component
        player = GetComponent<PlayerBehaviour>();
        playerBc2d = player.GetComponent<BoxCollider2D>();
        // Found only once and reused after every scene change, so the fade panel and UI manager
        // must outlive scene loads as well.
        fadePanel = FindObjectOfType<FadeBehaviour>();
        uiManager = FindObjectOfType<UImanager>();

        //since the green/red panel still there a bit before fading out
        StartCoroutine(LateStart());
    }

    IEnumerator LateStart()
    {
        // startDelay is 0.1 seconds, measured in scaled time.
        yield return new WaitForSeconds(startDelay);
        StartCoroutine(fadePanel.RealFadeIn());
    }

    //call this function when its time to go to new scene
    public void MoveToNextScene(GameObject teleTile)
    {

        //get current scene name
        previousLvl = SceneManager.GetActiveScene().name;

        //clear all the hp information first
        ClearEniHP();
        //fade out panel first before moving the player from each sides
        Teleport(teleTile);

    }

    //move the player from 1 scene to another scene
    public void Teleport(GameObject toSpawn)
    {

        // Kept in a field because LoadInformation runs after the scene has loaded and reads
        // pos.spawn to choose which side of the tile to place the player.
        pos = toSpawn.GetComponent<TeleTile>();

        //if have destination scene, proceed fade out
        if (pos.locationToLoad != null)
        {
            // The destination scene name is passed to the quest log before loading, so a location
            // quest with that name counts as visited.
            uiManager.UpdateQuestLog(pos.locationToLoad);
            StartCoroutine(FadeOut(pos.locationToLoad));
        }

    }

    IEnumerator FadeOut(string toLoad)
    {
        AudioManager.audioPlay.PlaySound(AudioManager.sounds.playerTransport);

        //Stop all things
        player.rb2d.velocity = Vector2.zero;
        // Collider and movement stay off until FadeIn turns them back on after the player is
        // placed in the new scene.
        playerBc2d.enabled = false;
        player.enabled = false;
        fadePanel.FadeOut();


        // Resumes only when alpha is exactly 1, so FadeOut has to end at full opacity.
        yield return new WaitUntil(() => fadePanel.fade.color.a == 1);


        //finish fading and play an audio
        SceneManager.LoadScene(toLoad);

        // The background music is chosen by the destination scene name.
        AudioManager.sounds.ChangeBGM(toLoad);

        // LoadScene finishes on a later frame, so the new scene's tiles are searched after a 0.05
        // second delay.
        Invoke("LoadInformation", 0.05f);
    }

    //the fade in function to fade away the panel until its completely transparent
    IEnumerator FadeIn()
    {
        //call the load transition to fade opacity
        StartCoroutine(fadePanel.RealFadeIn());

        //until it completely fade away
        yield return new WaitUntil(() => fadePanel.fade.color.a <= playerFadeIn);

        //start the player again and enable the boc2d
        playerBc2d.enabled = true;
        player.enabled = enabled;

    }


    /// <summary>
    /// Puts the player beside the tile in the new scene that leads back to the scene just left.
    /// FadeIn, which turns the player back on, only runs when such a tile is found.
    /// </summary>
    public void LoadInformation()
    {

        //find all the teleport tile
        GameObject[] tps = GameObject.FindGameObjectsWithTag("TeleportTile");

        //loop all the tile
        for (int i = 0; i < tps.Length; i++)
        {

            TeleTile tt = tps[i].GetComponent<TeleTile>();

            //if tile name is same with previous level name
            if (tt.locationToLoad == previousLvl)
            {

                tilePos = tps[i].transform.position;

                //places the player on the spawn side of the tile, just clear of its collider
                switch (pos.spawn)
                {
                    case Direction.Down:
                        tilePos.y -= teleportOffSet + tt.bc2d.size.y + playerBc2d.offset.y;
                        break;

                    case Direction.Up:
                        tilePos.y += teleportOffSet + tt.bc2d.size.y - playerBc2d.offset.y;
                        break;

                    case Direction.Left:
                        tilePos.x -= teleportOffSet + tt.bc2d.size.x + playerBc2d.offset.x;
                        break;

                    case Direction.Right:
                        tilePos.x += teleportOffSet + tt.bc2d.size.x - playerBc2d.offset.x;
                        break;

                }

                //change position to the positon that just calculated
                transform.position = tilePos;

                StartCoroutine(FadeIn());


            }
        }

    }

    /// <summary>
    /// Called before the fade starts, so enemy health canvases tagged "enemyHP" are gone before the
    /// scene changes.
    /// </summary>
    public void ClearEniHP()
    {
        //find all the canvas that have been spawn in before
        GameObject[] enemyHpList = GameObject.FindGameObjectsWithTag("enemyHP");

        //loop all of it to delete it
        for (int i = 0; i < enemyHpList.Length; i++)
        {
            Destroy(enemyHpList[i]);
        }
        //delete the list as well
        System.Array.Clear(enemyHpList, 0, enemyHpList.Length);

    }

}
