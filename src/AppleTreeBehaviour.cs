/*
 * Drops apples from a tree when something enters its trigger: each hit spawns a rustle effect and
 * rolls a one-in-three chance to spawn an apple copy, which a coroutine slides straight down to a
 * landing point below the tree before re-enabling its collider.
 */
using System.Collections;
using UnityEngine;

public class AppleTreeBehaviour : MonoBehaviour 
{
    [Tooltip("Apple to drop when hit")]
    public GameObject apple;

    [Tooltip("Effect to display hit")] public GameObject rustleEffect;
    private string oriName;
    private int dropNum = 0;
    private int storeNum = 0;

    [Tooltip("Controls speed of apple drop")] public float dropTime = 0.2f;
    [Tooltip("position the apple drops towards")] public float addDrop = 2f;
    [Tooltip("Offset value in x-axis for apple to drop from")] public float offSetX = 2f;
    private int numPool = 3;
    private void Start()
    {
        oriName = apple.name;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Instantiate(rustleEffect, transform.position, Quaternion.identity);
        DropApple();
    }

    public void DropApple()
    {
        // Two independent draws from 0–2 match in 3 of the 9 possible pairs, so an apple drops on
        // about one hit in three.
        dropNum = Random.Range(0, numPool);
        storeNum = Random.Range(0, numPool);
        if(storeNum == dropNum)
        {
            GameObject duplicate = Instantiate(apple, this.transform.position, Quaternion.identity);
            duplicate.GetComponent<BoxCollider2D>().enabled = false;
            // Instantiate adds "(Clone)" to the copy's name, so the prefab name saved in Start is
            // put back.
            duplicate.name = oriName;
            StartCoroutine(GravityCreator(duplicate));
        }
        
    }

    private IEnumerator GravityCreator(GameObject appleDrop)
    {
        Vector3 dropPosition = this.transform.position + Vector3.down * addDrop ;
        // The same random x offset shifts both the spawn point and the target, so the apple falls
        // vertically.
        float offSet = Random.Range(-offSetX, offSetX);
        Vector3 appleSpawn = appleDrop.transform.position;
        appleSpawn.x += offSet;
        appleDrop.transform.position = appleSpawn;
        dropPosition.x += offSet;
        while (true)
        {
            appleDrop.transform.position = Vector3.MoveTowards(appleDrop.transform.position, dropPosition, Time.deltaTime * dropTime);
            yield return null;
            if (appleDrop.transform.position.y <= dropPosition.y)
            {
                appleDrop.GetComponent<BoxCollider2D>().enabled = true;
                break;
            }

        }

    }
}
