using System.Collections;
using UnityEngine;

/// <summary>
/// Walks the player, keeps its health, and passes Interact on to villagers, the journal and the
/// dialog panel. Touching an item puts it in the inventory.
/// </summary>
public class PlayerBehaviour : MonoBehaviour
{
    [Header("Player basic setting")]
    [Tooltip("Walking speed")]
    public float speed = 3f;
    [Tooltip("Player's full health")]
    public float maxHealth = 100f;
    [Tooltip("Player's current health")]
    public float health = 100f;
    [Tooltip("How long a hit stops the player from starting an attack")]
    public float flinchTime = 0.3f;
    [Tooltip("How close a villager or the journal must be to talk to it")]
    public float interactDist = 1.5f;

    [HideInInspector]
    public bool dead;
    [HideInInspector]
    public bool attacking;
    [HideInInspector]
    public bool flinching;
    [HideInInspector]
    public float damageReduce;
    [HideInInspector]
    public Rigidbody2D rb2d;

    private Direction direction = Direction.Down;
    private Animator anim;
    private UImanager uiManager;

    private void Awake()
    {
        rb2d = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }

    private void Start()
    {
        uiManager = FindObjectOfType<UImanager>();
    }

    private void Update()
    {
        if (dead)
            return;
        Walk();
        if (Input.GetButtonDown("Interact"))
        {
            Interact();
        }
    }

    private void Walk()
    {
        //no walking while attacking, blocking, talking or looking at the inventory
        if (attacking || UImanager.havingDialog || uiManager.inventoryPanel.activeInHierarchy)
        {
            StopMovement();
            return;
        }
        Vector2 move = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
        rb2d.velocity = move * speed;
        anim.SetBool("Walk", move.x != 0 || move.y != 0);
        if (move.x != 0 || move.y != 0)
        {
            //faces the way it walks, along the stronger axis
            if (Mathf.Abs(move.x) > Mathf.Abs(move.y))
                direction = move.x > 0 ? Direction.Right : Direction.Left;
            else
                direction = move.y > 0 ? Direction.Up : Direction.Down;
            anim.SetFloat("xMove", move.x);
            anim.SetFloat("yMove", move.y);
        }
    }

    private void Interact()
    {
        //while the dialog panel is open each press moves the dialog on
        if (UImanager.havingDialog)
        {
            uiManager.EndConversation();
            return;
        }
        foreach (GameObject villager in GameObject.FindGameObjectsWithTag("Villager"))
        {
            if (IsNear(villager))
            {
                StopMovement();
                uiManager.StartConversation(villager.GetComponent<Villager>());
                return;
            }
        }
        GameObject journal = GameObject.FindGameObjectWithTag("Journal");
        if (IsNear(journal))
        {
            StopMovement();
            uiManager.bookAnim = journal.GetComponent<Animator>();
            uiManager.StartConversation();
        }
    }

    private bool IsNear(GameObject other)
    {
        return other != null && Vector3.Distance(other.transform.position, transform.position) <= interactDist;
    }

    public Direction GetDirection()
    {
        return direction;
    }

    public void StopMovement()
    {
        rb2d.velocity = Vector2.zero;
        anim.SetBool("Walk", false);
    }

    //blocking takes damageReduce off each hit; at zero health the screen fades to the game over scene
    public void DamagePlayer(float damage)
    {
        if (dead)
            return;
        health -= Mathf.Max(damage - damageReduce, 0f);
        StartCoroutine(Flinch());
        if (health <= 0)
        {
            health = 0;
            dead = true;
            StopMovement();
            anim.SetBool("Death", true);
            StartCoroutine(FindObjectOfType<FadeBehaviour>().FadeInDeath());
        }
    }

    private IEnumerator Flinch()
    {
        flinching = true;
        anim.SetTrigger("Hurt");
        yield return new WaitForSeconds(flinchTime);
        flinching = false;
    }

    public void HealPlayer(int amount)
    {
        health = Mathf.Min(health + amount, maxHealth);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        //items are added to the inventory by their name
        if (collision.gameObject.GetComponent<ItemBehaviour>())
        {
            uiManager.AddItem(collision.gameObject.name);
        }
    }
}
