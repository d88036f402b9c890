/*
 * Enemy that chases the player and blows itself up: while idle it drifts in a random direction
 * until the player comes within chaseDist, then in the follow state it steers around obstacles
 * toward the player while a countdown runs. Entering the follow state starts a red and white blink
 * that speeds up each cycle, and when attackCoolDown runs out AttackPlayer spawns the explosion,
 * hides the enemy and schedules its destruction. The canAttack flag keeps the explosion to a
 * single run even though the countdown check repeats every frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BombEnemy : EnemyBehaviour
{
    private SpriteRenderer colorControl;
    private BoxCollider2D bc2d;

    private bool activate;
    private bool canAttack = true;

    private float blinkTimer = 0.2f;
    public override void Start ()
    {
        base.Start();
        colorControl = GetComponent<SpriteRenderer>();
        bc2d = GetComponent<BoxCollider2D>();
    }
	
	public override void Update () 
	{
        base.Update();
	}

    public override IEnumerator IdleState()
    {
        while (state == State.Idle)
        {
            if (GetDistance() < chaseDist)
            {
                idleMove = false;
                CancelInvoke();
                state = State.Follow;
            }
            else if (idleMove)
            {
                // Values of rndDir outside 1–4 apply no force for that frame.
                switch (rndDir)
                {
                    case 1:
                        rb2d.AddForce(transform.up * -1 * speed, ForceMode2D.Impulse);
                        break;
                    case 2:
                        rb2d.AddForce(transform.up * 1 * speed, ForceMode2D.Impulse);
                        break;
                    case 3:
                        rb2d.AddForce(transform.right * 1 * speed, ForceMode2D.Impulse);
                        break;
                    case 4:
                        rb2d.AddForce(transform.right * -1 * speed, ForceMode2D.Impulse);
                        break;
                }
            }
            yield return null;
        }

        NextState();
    }

    public override IEnumerator FollowState()
    {
        while (state == State.Follow)
        {
            if (GetDistance() < attackDist)
            {
                AddFriction();
            }
            else
            {
                Vector3 playerDirection = playerPos.transform.position - transform.position;
                playerDirection.Normalize();
                rayDirection = playerDirection;

                // Physics2D.CircleCast takes origin, radius, direction and distance in that order,
                // so offSet is the circle's radius and circleRadius is how far it is swept.
                RaycastHit2D hit = Physics2D.CircleCast(transform.position, offSet, rayDirection, circleRadius, obstacles);

                if (hit)
                {
                    // If the way to the player is blocked, try 90° to the side; if that is blocked
                    // too, turn a further 45°, 135° from the player in total, and push that way
                    // without another check.
                    rayDirection = Quaternion.Euler(0, 0, 90) * rayDirection;
                    RaycastHit2D hit2 = Physics2D.CircleCast(transform.position, offSet, rayDirection, circleRadius, obstacles);

                    if (hit2)
                    {
                        rayDirection = Quaternion.Euler(0, 0, 45) * rayDirection;
                    }
                }
                rb2d.AddRelativeForce(rayDirection.normalized * speed, ForceMode2D.Impulse);
            }
            // Called on every follow frame, whether or not the player is inside attackDist, so the
            // countdown starts as soon as the chase does.
            AttackAction();
            yield return null;
        }

        NextState();
    }

    public virtual void AttackAction()
    {
        attackCoolDown -= Time.deltaTime;

        //After a delay, the enemy will explode and destory itself
        if (attackCoolDown <= 0)
            Invoke("AttackPlayer", 0);

        //Call function make the enemy blink before exploding
        if (!activate)
        {
            activate = true;
            StartCoroutine("EnemyBlink");
        }
    }

    IEnumerator EnemyBlink()
    {
        while(activate == true)
        {
            colorControl.color = Color.red;
            // Each cycle shortens both waits by 0.01 s, giving 0.19 s, then 0.18 s and so on, so
            // the blinking quickens the longer it runs.
            blinkTimer -= 0.01f;

            yield return new WaitForSecondsRealtime(blinkTimer);

            colorControl.color = Color.white;
            yield return new WaitForSecondsRealtime(blinkTimer);
        }
    }

    public void AttackPlayer()
    {
        if(canAttack == true)
        {
            AudioManager.audioPlay.PlaySound(AudioManager.sounds.enemyskullExplosion);
            GameObject effect = Instantiate(eniAttack, this.transform.position, Quaternion.identity);
            // The sprite and collider go off at once, while the object and the effect are only
            // destroyed after destoryAfter seconds.
            GetComponent<SpriteRenderer>().enabled = false;
            bc2d.enabled = false;
            Destroy(effect, destoryAfter);
            Destroy(this.gameObject, destoryAfter);
            Destroy(currentHP);
            canAttack = false;
        }
    }
    public override void OnCollisionStay2D(Collision2D collision)
    {
        base.OnCollisionStay2D(collision);
    }
    public override void OnTriggerEnter2D(Collider2D collision)
    {
        base.OnTriggerEnter2D(collision);
    }
    public override void Death()
    {
        if (eniHealth <= 0)
        {
            Destroy(currentHP);
            StartCoroutine(DeathDelay());
        }
    }
}
