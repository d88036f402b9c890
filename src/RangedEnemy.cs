using System.Collections;
using UnityEngine;

public class RangedEnemy : EnemyBehaviour
{
    [Header("Ranged Enemy Special settings")]//shuriken spread setting
    [Tooltip("The number of shuriken fired")]
    public int shurikenNum = 3;
    //shuriken spread setting
    private int shiftAngle = 60;
    private int angleToAdd = 15;
    private int originalAngle; //used to reset the shiftAngle back to its original placement

    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();
        
        //a reset of the shiftAngle
        originalAngle = shiftAngle;
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
    }

    //override the idle state coroutine
    public override IEnumerator IdleState()
    {
        while (state == State.Idle)
        {
            if(GetDistance() < attackDist)
            {
                state = State.Attack;
            }

            yield return 0;
        }

        NextState();
    }

    //to handle the state to attack
    public override IEnumerator AttackState()
    {
        while (state == State.Attack)
        {
            Vector3 moveDir = playerPos.position - transform.position; //a value of x & y placement of the player
            moveDir.Normalize(); //the value will be normalized to 1.00000000000
            animator.SetFloat("xDir", moveDir.x);
            animator.SetFloat("yDir", moveDir.y);

            //the timer of the attack
            timeTilNextAttack -= Time.deltaTime;
            if (timeTilNextAttack <= 0 && attackState)
            {
                animator.SetTrigger("Attack");
                timeTilNextAttack = attackCoolDown;
                AmmoDirection();

                // AmmoDirection adds to shiftAngle for each shuriken, so without this reset each
                // volley would turn further than the last.
                shiftAngle = originalAngle; //will need to reset the shiftAngle to its original place in order to accurately set the angle of the shuriken shuriken
            }

            if(GetDistance() > attackDist)
            {
                state = State.Idle;
            }
            yield return 0;
        }

        NextState();
    }

    //a method to spawn in x amount of shuriken, each shifted further by angleToAdd
    public void AmmoDirection()
    {
        for(int i = 0; i < shurikenNum; i++)
        {
            //spawn in an object
            GameObject ammo = Instantiate(eniAttack, transform.position, Quaternion.identity);

            //find the distance between that object with the player & calculate the angle difference to ensure the shuriken spawn in 
            //the center
            float xValue = ammo.transform.position.x - playerPos.position.x;
            float yValue = ammo.transform.position.y - playerPos.position.y;
            float objAngle = Mathf.Atan2(yValue, xValue) * Mathf.Rad2Deg; 
            // Added before use, so the first shuriken is already offset by originalAngle plus
            // angleToAdd.
            shiftAngle += angleToAdd;
            Quaternion objRotation = Quaternion.Euler(new Vector3(0, 0, (objAngle + shiftAngle)));

            //set the object rotation
            ammo.transform.rotation = objRotation;
        }
        AudioManager.audioPlay.PlaySound(AudioManager.sounds.enemyShuriken);
    }

    public override void OnTriggerEnter2D(Collider2D collision)
    {
        base.OnTriggerEnter2D(collision);
    }
}
