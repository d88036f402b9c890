using UnityEngine;

/// <summary>
/// A thrown or fired enemy attack: flies straight along its up direction, hurts the player it
/// touches, and is removed after a while.
/// </summary>
public class Projectile : EniDamageController
{
    [Tooltip("How fast the projectile flies")]
    public float speed = 4f;
    [Tooltip("How long before the projectile is removed")]
    public float lifeTime = 3f;

    private void Start()
    {
        Destroy(gameObject, lifeTime);
    }

    private void Update()
    {
        transform.position += transform.up * speed * Time.deltaTime;
    }
}
