using UnityEngine;

//this script is to handle the collider of the attack object, if it collides with the player, player will suffer damage
public class EniDamageController : MonoBehaviour
{
    //the amount of damage the object will cause
    [Tooltip("Amount of damage caused to player")]
    public float attackDamage;

    public virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            collision.GetComponent<PlayerBehaviour>().DamagePlayer(attackDamage);
            AudioManager.audioPlay.PlaySound(AudioManager.sounds.playerHurt);
        }
    }
}
