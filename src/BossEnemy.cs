/*
 * Stationary boss fight: once the scene's fade-in finishes it builds its health bar on the canvas
 * and enables the locked door's collider, then goes straight from Idle to Attack. In Attack a
 * timer fires one of two patterns depending on eniHealth against bossHPLow, either a single
 * chasing skull or a ring of exploding skulls, and melee hits from the player lower its health. On
 * death it removes the door and the health bar and hands over to DeathDelay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BossEnemy : EnemyBehaviour
{
    [Header("Boss basic setting")]
    [Tooltip("Normal skull fires that explode")] public GameObject explosionSkull;
    [Tooltip("Particle effect when spawning skulls")] public GameObject spawnSkullEffect;
    [Tooltip("Bomb skull enemy fired that can chase player")] public GameObject followSkull;
    [Tooltip("Lock exit until boss dies")] public GameObject lockDoor;


    [Tooltip("The number of explosion skull to fire")] public int numExplodeSkull = 8;
    private int shiftAngle;
    private int angleToAdd;
    private FadeBehaviour fadePanel;
    private int fullAngle = 360;

    [Tooltip("If boss health is lower than a percentage, begin attack pattern 2")] public float bossHPLow = 0.3f;
    [Tooltip("Cooldown between attack pattern 2")] public float atkCoolDownTwo = 4f;

    private Vector3 anchoredPos = new Vector3(-392.62f, -10, 0);

    public override void Start ()
    {
        base.Start();
        // Integer division: 8 skulls give 45° steps, while 7 would give 51° steps and leave 3° of
        // the circle unused.
        angleToAdd = fullAngle / numExplodeSkull;
        fadePanel = FindObjectOfType<FadeBehaviour>();
        StartCoroutine(LateStart());
        
    }

    IEnumerator LateStart() // this is for waiting for fade effect
    {
        yield return new WaitUntil(() => fadePanel.fade.color.a <= 0);
        canvas = FindObjectOfType<Canvas>();
        currentHP = Instantiate(hpBar, Vector3.zero, Quaternion.identity, canvas.transform);
        currentHP.GetComponent<RectTransform>().anchoredPosition = anchoredPos;
        // The bar prefab's fill image is taken as the first child of its first child.
        healthDisplay = currentHP.transform.GetChild(0).GetChild(0).GetComponent<Image>();
        lockDoor.GetComponent<BoxCollider2D>().enabled = true;
    }
        
    /// <summary>
    /// Left empty, so the base Update does not run for the boss.
    /// </summary>
    public override void Update()
    {
        
    }
    public override IEnumerator IdleState()
    {
        while (state == State.Idle)
        {
            state = State.Attack;
            yield return null;
        }

        NextState();
    }
    public override IEnumerator AttackState()
    {
        while(state == State.Attack)
        {
            timeTilNextAttack -= Time.deltaTime;
            // At exactly eniHealth equal to bossHPLow neither condition holds, so no pattern
            // fires.
            if (timeTilNextAttack <= 0 && attackState && eniHealth > bossHPLow)
            {
                timeTilNextAttack = attackCoolDown;
                AttackPatternOne();
                // Pattern one resets the ring angle, so the next ring starts again from
                // angleToAdd.
                shiftAngle = 0;
            }
            if(timeTilNextAttack <= 0 && attackState && eniHealth < bossHPLow)
            {
                timeTilNextAttack = atkCoolDownTwo;
                AttackPatternTwo();              
            }
            yield return null;
        }
        NextState();
    }

    public void AttackPatternTwo()
    {
        for (int i = 0; i < numExplodeSkull; i++)
        {
            GameObject skull = Instantiate(explosionSkull, transform.position, Quaternion.identity);
            // shiftAngle keeps growing across rings in pattern two: with 8 skulls the first ring
            // uses 45° to 360° and the next 405° to 720°, the same directions; with 51° steps each
            // new ring lands 3° earlier than the last.
            shiftAngle += angleToAdd;
            Quaternion rotate = Quaternion.Euler(new Vector3(0, 0, shiftAngle));
            skull.transform.rotation = rotate;
        }
        AudioManager.audioPlay.PlaySound(AudioManager.sounds.enemyBossFSkull);
        GetComponent<Animator>().SetTrigger("Attack1");
    }
    public void AttackPatternOne()
    {
        GetComponent<Animator>().SetTrigger("Attack1");
        Instantiate(followSkull, transform.position, Quaternion.identity);
        Instantiate(spawnSkullEffect, transform.position, Quaternion.identity);
        AudioManager.audioPlay.PlaySound(AudioManager.sounds.enemyBossSSkull);
    }

    public override void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player Melee Atk" && eniHealth > 0)
        {
            EnemyHealth -= CombatManager.playerMeleeDmg / EnemyHP;
            Instantiate(hitEffect, collision.gameObject.transform.position, Quaternion.identity);
            AudioManager.audioPlay.PlaySound(AudioManager.sounds.enemyHit);

        }
        // The tag check and the layer check are separate, so a collider matching both applies both
        // kinds of damage.
        if (collision.gameObject.layer == LayerMask.NameToLayer("Player Melee Atk"))
        {
            Damaged(CombatManager.playerMeleeDmg);
        }
    }

    public override void Death()
    {
        if(eniHealth <= 0)
        {
            AudioManager.audioPlay.PlaySound(AudioManager.sounds.enemyBossDeath);
            animator.SetBool("Death", true);
            Destroy(lockDoor);
            Destroy(currentHP);
            StartCoroutine(DeathDelay());
        }
    }
}
