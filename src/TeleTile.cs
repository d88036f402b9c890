using UnityEngine;

/// <summary>
/// A tile that sends the player to another scene when the player walks onto it.
/// </summary>
public class TeleTile : MonoBehaviour
{
    [Tooltip("Scene loaded when the player steps on this tile")]
    public string locationToLoad;
    [Tooltip("Side of the tile leading back on which the player arrives in the next scene")]
    public Direction spawn;
    [HideInInspector]
    public BoxCollider2D bc2d;

    private void Awake()
    {
        bc2d = GetComponent<BoxCollider2D>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            collision.GetComponent<TransportBehaviour>().MoveToNextScene(gameObject);
        }
    }
}
