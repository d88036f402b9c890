using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Enemy driven by a coroutine per state; each state loop exits when state changes and NextState
/// starts the coroutine named after the new state.
/// </summary>
public class EnemyBehaviour : MonoBehaviour
{
    public enum State { Idle, Follow, Attack }
    public State state;
    public Direction directions;

    [Header("Enemy basic setting")]
    [Tooltip("Enemy's speed")]
    public float speed = 0.5f;
    [Tooltip("Enemy's default starting health")]
    public float EnemyHP = 50.0f;
    [Tooltip("Enemy's health bar")]
    public GameObject hpBar;
    [HideInInspector]
    public GameObject currentHP;
    [HideInInspector]
    public Image healthDisplay;
    [Tooltip("Game object with a text mesh, to show how much damage is being done")]
    public GameObject damageDisplay;
    [Tooltip("Enemy's getting hit particle")]
    public GameObject hitEffect;
    [Tooltip("Enemy's death particle")]
    public GameObject deathEffect;
    [Tooltip("Offset value to display health")]
    public float hpOffset = 0.5f;
    [Tooltip("Time before enemy is destroyed from screen")]
    public float deathDelay = 0.5f;
    [HideInInspector]
    public float eniHealth = 1.0f;
    [Tooltip("Distance range before start chasing player")]
    public float chaseDist = 5.0f;
    [HideInInspector]
    public bool idleMove = true;
    [Tooltip("Set maximum time to change direction")]
    public float maxTime = 0.5f;
    [HideInInspector]
    public int rndDir;

    protected Rigidbody2D rb2d;

    //name of the dropped item, used so the spawned copy does not get the "(Clone)" suffix
    private string objectName;

    //attack references and setting
    [Tooltip("Enemy's type of attack")]
    public GameObject eniAttack;
    [Header("Enemy Attack setting")]
    [Tooltip("Range between self and player to attack")]
    public float attackDist = 1.0f;
    [Tooltip("Countdown between attack")]
    public float countDown = 3.0f;
    [Tooltip("Enemy countdown to attack")]
    public float attackCoolDown = 3.0f;
    [Tooltip("Destory this enemy after a set time")]
    public float destoryAfter = 1.0f;

    [HideInInspector]
    public Vector3 rayDirection;

    [Header("Enemy pathfinding")]
    [Tooltip("Offset value of the circle cast")]
    public float offSet = 0.5f;
    [Tooltip("Radius of circle-cast")]
    public float circleRadius = 1.5f;
    [Tooltip("Obstacles layer which enemy can detect")]
    public LayerMask obstacles;

    //to reference sprite component & reference of player
    protected GameObject player;
    protected Transform playerPos;
    protected Animator animator;
    protected Vector3 moveDir;

    [Header("Item drop setting")]
    [Tooltip("Objects enemy can drop on death")]
    public GameObject itemDrop;

    //enemy attack components
    protected float timeTilNextAttack;
    protected bool attackState = true;
    private float attackOffSet = 1.2f;
    private float attackAnim = 0.5f;

    //whether the enemy is attacking or dead
    private bool attacking;
    private bool dead;

    /// <summary>
    /// Setting this updates the bar while above zero and always runs the death check, so a hit that
    /// reaches zero triggers death in the same call.
    /// </summary>
    public float EnemyHealth
    {
        get { return eniHealth; }

        set
        {
            eniHealth = value;

            //if the value is higher than 0, do the fillAmount stuff
            if (eniHealth > 0)
            {
                // fillAmount is skipped at zero or below because the bar is destroyed on death.
                healthDisplay.fillAmount = eniHealth;
            }
            
            //if not check for death
            Death();
        }
    }


    // Start is called before the first frame update
    public virtual void Start()
    {
        animator = GetComponent<Animator>();
        timeTilNextAttack = attackCoolDown;
        player = GameObject.FindGameObjectWithTag("Player");
        playerPos = player.GetComponent<PlayerBehaviour>().transform;
        rb2d = GetComponent<Rigidbody2D>();
        // Starts the coroutine for the initial state; the state coroutines keep the chain going
        // from then on.
        NextState();
        // Picks a new random wander direction every maxTime seconds while idle.
        InvokeRepeating("IdleMovement", 0f, maxTime);
    }

    // Update is called once per frame
    public virtual void Update()
    {
        AddFriction();
        MoveEnemyHP();
    }

    public void MoveEnemyHP()
    {
        //if there is an instantiate object (enemy healthbar), conduct the move healthbar method
        if (currentHP)
        {
            // The bar lives on a screen-space canvas, so the world position above the enemy is
            // converted to screen pixels.
            currentHP.transform.position = Camera.main.WorldToScreenPoint(new Vector3(transform.position.x, transform.position.y + hpOffset));
        }
    }

    public void AddFriction()
    {
        // An impulse of minus velocity times mass cancels the current velocity each frame, so
        // movement only lasts for the frame it was pushed.
        rb2d.AddForce(new Vector2(-rb2d.velocity.x * rb2d.mass, -rb2d.velocity.y * rb2d.mass), ForceMode2D.Impulse);
    }

    public void DirectionControllerIdle()
    {
        switch (directions)
        {
            case Direction.Up:
                animator.SetFloat("xMove", 0);
                animator.SetFloat("yMove", 1);
                break;
            case Direction.Right:
                animator.SetFloat("xMove", 1);
                animator.SetFloat("yMove", 0);
                break;
            case Direction.Left:
                animator.SetFloat("xMove", -1);
                animator.SetFloat("yMove", 0);
                break;
            case Direction.Down:
                animator.SetFloat("xMove", 0);
                animator.SetFloat("yMove", -1);
                break;
            default:
                break;
        }
    }

    //to handle the state to idle
    public virtual IEnumerator IdleState()
    {
        while (state == State.Idle)
        {
            //if the player is getting close to the enemy, changes from idle state to follow (to chase player)
            if (GetDistance() < chaseDist && !dead)
            {
                idleMove = false;
                animator.SetBool("Walk", false);
                // Stops the IdleMovement InvokeRepeating; FollowState restarts it when the player
                // gets away.
                CancelInvoke();
                state = State.Follow;
            }
            else if (idleMove && !attacking && !dead)
            {
                IdleController();
                animator.SetBool("Walk", true);
            }

            DirectionControllerIdle();

            // Yields one frame; the loop condition is rechecked next frame and NextState runs once
            // the state has changed.
            yield return 0;
        }

        NextState();
    }

    /// <summary>
    /// rndDir 1..4 maps to down, up, right, left; any other value pushes nothing.
    /// </summary>
    public void IdleController()
    {
        switch (rndDir)
        {
            case 1:
                rb2d.AddForce(transform.up * -speed, ForceMode2D.Impulse);
                directions = Direction.Down;
                break;
            case 2:
                rb2d.AddForce(transform.up * speed, ForceMode2D.Impulse);
                directions = Direction.Up;
                break;
            case 3:
                rb2d.AddForce(transform.right * speed, ForceMode2D.Impulse);
                directions = Direction.Right;
                break;
            case 4:
                rb2d.AddForce(transform.right * -speed, ForceMode2D.Impulse);
                directions = Direction.Left;
                break;
            default:
                break;
        }
    }

    //a method to handle the idle enemy movement
    public virtual void IdleMovement()
    {
        // Range on ints excludes the upper bound, so this yields 1 to 4, matching IdleController's
        // cases.
        rndDir = UnityEngine.Random.Range(1, 5);
    }

    //to handle the state to follow
    public virtual IEnumerator FollowState()
    {
        while (state == State.Follow)
        {
            //if the player is within chasing range but out of attack range, chase the player
            if (GetDistance() < chaseDist && GetDistance() > attackDist && !attacking && !dead)
            {
                moveDir = playerPos.position - transform.position; //a value of x & y placement of the player
                moveDir.Normalize(); //the value will be normalized to 1.00000000000
                animator.SetFloat("xMove", moveDir.x);
                animator.SetFloat("yMove", moveDir.y);
                DirectionControllerCounter();

                rayDirection = moveDir; //this will set the basic value of the enemy to the player's location

                //cast a circle towards the player, if an obstacle is in the way turn the direction to go around it
                RaycastHit2D obstacleHit = Physics2D.CircleCast(transform.position, offSet, rayDirection, circleRadius, obstacles);
                if (obstacleHit)
                {
                    // If the direct path is blocked, try 90 degrees counter-clockwise; if that is
                    // also blocked, turn another 45 for 135 in total.
                    rayDirection = Quaternion.Euler(0f, 0f, 90f) * rayDirection;
                    RaycastHit2D secondHit = Physics2D.CircleCast(transform.position, offSet, rayDirection, circleRadius, obstacles);
                    if (secondHit)
                    {
                        rayDirection = Quaternion.Euler(0f, 0f, 45f) * rayDirection;
                    }
                }

                //to ensure a constant movement speed
                rb2d.AddRelativeForce((rayDirection.normalized * speed), ForceMode2D.Impulse);
                animator.SetBool("Run", true);
            }
            //if the player is out of chasing range, go back to Idle state
            else if (GetDistance() > chaseDist && !dead)
            {
                InvokeRepeating("IdleMovement", 0f, maxTime);
                idleMove = true;
                state = State.Idle;
                animator.SetBool("Run", false);
            }
            else if (GetDistance() < attackDist && !dead)
            {
                animator.SetBool("Run", false);
                state = State.Attack;
            }

            yield return 0;
        }

        NextState();
    }

    /// <summary>
    /// Picks the dominant axis of moveDir; e.g. (0.8, -0.6) gives Right, (0.3, -0.95) gives Down.
    /// When x equals y, directions is left unchanged.
    /// </summary>
    public void DirectionControllerCounter()
    {
        if (moveDir.x > moveDir.y)
        {
            if (moveDir.y < 0)
            {
                if (moveDir.x > -moveDir.y)
                {
                    directions = Direction.Right;
                }
                else
                {
                    directions = Direction.Down;
                }
            }
            else
            {
                directions = Direction.Right;
            }
        }
        else if (moveDir.x < moveDir.y)
        {
            if (moveDir.x < 0)
            {
                if (moveDir.y > -moveDir.x)
                {
                    directions = Direction.Up;
                }
                else
                {
                    directions = Direction.Left;
                }
            }
            else
            {
                directions = Direction.Up;
            }
        }
    }

    //to handle the state to attack
    public virtual IEnumerator AttackState()
    {
        while (state == State.Attack)
        {
            //this timer allows the enemy to stop to do attack animation for x amount before it can do another attack
            timeTilNextAttack -= Time.deltaTime;
            // Once attackState is false after death, the timer keeps running down but no new
            // attack starts.
            if (timeTilNextAttack <= 0 && attackState)
            {
                timeTilNextAttack = attackCoolDown;
                animator.SetTrigger("Attack");
                AudioManager.audioPlay.PlaySound(AudioManager.sounds.enemySlash);
            }
            else if(timeTilNextAttack > 0)
            {
                // The hitbox is switched off again between attacks; EniAttack switches it on.
                eniAttack.GetComponent<BoxCollider2D>().enabled = false;
            }

            if (GetDistance() < chaseDist && GetDistance() > attackDist && !dead)
            {
                state = State.Follow;
            }

            yield return 0;
        }

        NextState();
    }

    //a method for enemy attacks
    public void EniAttack()
    {
        switch (directions)
        {
            case Direction.Up:
                HitBoxDir("Yadd", "horizontal");
                break;

            case Direction.Left:
                HitBoxDir("Xsubtract", "vertical");
                break;

            case Direction.Right:
                HitBoxDir("Xadd", "vertical");
                break;

            case Direction.Down:
                HitBoxDir("Ysubtract", "horizontal");
                break;
            default:
                break;
        }

        eniAttack.GetComponent<BoxCollider2D>().enabled = true; //this will enable the attack (hitboxes) based on where it is spawned
        StartCoroutine("MidAttack"); //this will start a coroutine to start a countdown so the attackState can be activated after a certain set of seconds
    }

    //used when a certain attack is instantiated
    IEnumerator MidAttack()
    {
        attacking = true;
        //wait for a set amount of time
        yield return new WaitForSeconds(attackAnim);
        attacking = false;
    }

    //to handle the hitbox direction of the enemy
    private void HitBoxDir(string offSetInfo, string rotation)
    {
        Vector3 spawnOffset = this.transform.position; //a fixed spawn placement of the attack object

        switch (offSetInfo)
        {
            case "Yadd":
                spawnOffset.y += attackOffSet;
                break;

            case "Ysubtract":
                spawnOffset.y -= attackOffSet;
                break;

            case "Xadd":
                spawnOffset.x += attackOffSet;
                break;

            case "Xsubtract":
                spawnOffset.x -= attackOffSet;
                break;
            default:
                break;
        }

        switch (rotation)
        {
            case "horizontal":
                eniAttack.transform.eulerAngles = new Vector3(0.0f, 0.0f, 0f);
                break;
            case "vertical":
                eniAttack.transform.eulerAngles = new Vector3(0.0f, 0.0f, -90f);
                break;
            default:
                break;
        }

        //the spawned attack will be spawned at this position
        eniAttack.transform.position = new Vector2(spawnOffset.x, spawnOffset.y);
    }

    //to get the distance between enemy & player
    public float GetDistance()
    {
        return Vector3.Distance(transform.position, playerPos.position);
    }

    //to replace the original State pattern based on the coroutine's name
    public void NextState()
    {
        // The coroutine is found by name, so an enum value X needs a public instance method XState
        // returning IEnumerator, or info is null and the Invoke throws.
        string methodName = state.ToString() + "State";
        System.Reflection.MethodInfo info = GetType().GetMethod(methodName, 
            System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

        // GetType finds the override on subclasses, so RangedEnemy's states are the ones used.
        StartCoroutine((IEnumerator)info.Invoke(this, null));
    }

    public virtual void OnCollisionStay2D(Collision2D collision)
    {
        // A collision while wandering picks a new direction straight away, so the enemy does not
        // keep pushing into the wall.
        if (idleMove)
        {
            IdleMovement();
        }
    }

    public virtual void OnTriggerEnter2D(Collider2D collision)
    {
        //an instantiation of enemy's healthbar
        if (collision.gameObject.tag == "Player Melee Atk" && currentHP == null && eniHealth > 0)
        {
            //a finding of canvas in the hierarchy so it can be a child of the canvas component
            canvas = FindObjectOfType<Canvas>();

            //instantiate the enemy healthbar
            currentHP = Instantiate(hpBar, Camera.main.WorldToScreenPoint(transform.position), Quaternion.identity, canvas.transform);

            //this will set the healthDisplay to the image 
            healthDisplay = currentHP.transform.GetChild(0).GetComponent<Image>();
        }

        //if the attack collides with enemy, deducting the health of the enemy
        if (collision.gameObject.tag == "Player Melee Atk" && eniHealth > 0)
        {
            // Damage becomes a fraction of full health: with 10 damage and EnemyHP 50, health
            // drops 0.2 per hit.
            EnemyHealth -= CombatManager.playerMeleeDmg / EnemyHP;
            Instantiate(hitEffect, transform.position, Quaternion.identity);
            AudioManager.audioPlay.PlaySound(AudioManager.sounds.enemyHit);
        }

        //if the attack has an interaction with an enemy and displays the damage that is being received
        if (collision.gameObject.layer == LayerMask.NameToLayer("Player Melee Atk"))
        {
            Damaged(CombatManager.playerMeleeDmg);
        }
    }


    [HideInInspector]
    public Canvas canvas;
    public void Damaged(float damageDone)
    {
        GameObject damagePopUp = Instantiate(damageDisplay, this.transform.position, Quaternion.identity);
        damagePopUp.GetComponent<TextMesh>().text = "" + damageDone;
    }

    //to check whether the enemy health is at 0, to destory the object from the screen
    public virtual void Death()
    {
        // Runs once, since hits land only while health is above zero and so do not set it again.
        if (eniHealth <= 0)
        {
            AddFriction();

            dead = true;

            animator.SetBool("Death", true);
            attackState = false;

            Destroy(currentHP);
            StartCoroutine(DeathDelay());
        }
    }

    public IEnumerator DeathDelay()
    {
        yield return new WaitForSeconds(deathDelay);
        Instantiate(deathEffect, transform.position, Quaternion.identity);
        ItemToDrop();
        Destroy(gameObject);
    }

    //method to drop an item
    public void ItemToDrop()
    {
        if(itemDrop != null)
        {
            objectName = itemDrop.name;
            GameObject temp = Instantiate(itemDrop, transform.position, Quaternion.identity);
            // Instantiate names the copy with a "(Clone)" suffix; restoring the prefab name keeps
            // it matching elsewhere by name.
            temp.name = objectName; //this sets the name to itemDrop so the unnecessary (Clone) in the inventory are removed
        }
    }
}
