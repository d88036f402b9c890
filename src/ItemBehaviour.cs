/*
 * On any 2D collision, spawns the optional particle effect at the item's position, then destroys
 * the item.
 */
using UnityEngine;

public class ItemBehaviour : MonoBehaviour
{
    [Tooltip("Particle effect shown when this item is collected")]
    public GameObject particleFx;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(particleFx)
        {
            Instantiate(particleFx, transform.position, Quaternion.identity);
        }
        
        Destroy(gameObject);
    }
}
