/*
 * Enemy that wanders until the player is within attackDist and then charges again and again: each
 * charge locks onto the player's position, winds up for attackCoolDown seconds, dashes with an
 * impulse for chargeTime seconds as a trigger collider, then stops. Moving out of range sends it
 * back to idle wandering.
 */
using System.Collections;
using UnityEngine;

public class ChargeEnemy : EnemyBehaviour
{

    [Header("Charge Enemey setting")]
    [Tooltip("Amount of time enemy will be charged for")] public float chargeTime = 2f;
    [Tooltip("Speed while charging")] public float chargeSpeed = 10f;
    private bool charge = false;
    private Vector3 lockOnPos;
    private BoxCollider2D boxCollider;
    private Animator anim;

    public override void Start ()
    {
        base.Start();
        boxCollider = GetComponent<BoxCollider2D>();
        anim = GetComponent<Animator>();
	}

    public  override void Update()
    {
        // Replaces the base Update with just MoveEnemyHP.
        MoveEnemyHP();
    }

    public  override IEnumerator IdleState()
    {
        while (state == State.Idle)
        {
            if (GetDistance() <= attackDist)
            {
                idleMove = false;
                AddFriction();
                CancelInvoke();
                state = State.Attack;
            }
            else if (idleMove)
            {
                AddFriction();
                IdleController();
            }
            yield return null;
        }

        NextState();
    }

    public  override IEnumerator AttackState()
    {
        while (state == State.Attack)
        {
            if (GetDistance() > attackDist)
            {
                state = State.Idle;
                // Restarts the idle wandering that IdleState stopped with CancelInvoke.
                InvokeRepeating("IdleMovement", 0, maxTime);
                idleMove = true;
            }
            else if (!charge)
            {
                charge = true;
                // The charge flag keeps one ChargeAttack running at a time; the coroutine runs to
                // its end even if the state changes meanwhile.
                StartCoroutine(ChargeAttack());
            }
            yield return null;
        }
        NextState();
    }

    IEnumerator ChargeAttack()
    {
        anim.speed = 3;
        // The direction is taken before the wind-up, so the dash heads to where the player stood
        // then.
        lockOnPos = playerPos.transform.position - transform.position;
        yield return new WaitForSecondsRealtime(attackCoolDown);
        anim.speed = 1;
        anim.SetTrigger("Charge");
        // As a trigger during the dash it passes through colliders and raises trigger events
        // instead; the real-time waits ignore Time.timeScale.
        boxCollider.isTrigger = true;
        rb2d.AddRelativeForce(lockOnPos.normalized * chargeSpeed, ForceMode2D.Impulse);
        yield return new WaitForSecondsRealtime(chargeTime);
        anim.SetTrigger("Idle");
        AddFriction();
        boxCollider.isTrigger = false;
        charge = false;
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
            AddFriction();
            Destroy(currentHP);
            StartCoroutine(DeathDelay());
        }
    }

}
