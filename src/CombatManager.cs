/*
 * Reads player input each frame to drive blocking and a combo attack system. Attacks are chosen
 * from availableAttacks, which starts as initialAttacks and after each attack is replaced by that
 * attack's links; buttonCooldown, set to the animation's length, gates new input, and once it
 * falls past minus linkInputPeriod the list resets. AttackEffects pulses the current attack's
 * hitbox through EnableHitbox, and a block switches off any live hitboxes through the shared
 * activeHitBoxes list. pb.attacking and the static playerMeleeDmg carry state out to the player
 * and the enemies.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class CombatManager : MonoBehaviour
{
    /// <summary>
    /// Shared static list of the hitboxes currently switched on, so a block can turn them all off;
    /// created in Start.
    /// </summary>
    public static List<Collider2D> activeHitBoxes = null;

    [Header("Attack Properties")]
    [Tooltip("List of attacks the player can do")] 
    public List<Attack> attacks;
    [Tooltip("List of attacks the player can start a combo chain with")] 
    public List<AttackType> initialAttacks;
    [Tooltip("List of attacks the player can currently use")] 
    public List<AttackType> availableAttacks;

    private Animator anim;
    private Attack previousAttack;
    
    public static float playerMeleeDmg;
    
    //main attack
    private Attack curAttack = null;
    private PlayerBehaviour pb;

    [Header("Block Properties")]
    [Tooltip("One blocking animation")] 
    public AnimationClip blockAnimation;
    [Tooltip("ParticleSystem played while blocking")] 
    public ParticleSystem blockPs;
    private float buttonCooldown = 0.5f;
    [Tooltip("Amount of time player has after an attack animation to link it to another attack")] 
    public float linkInputPeriod = 0.2f;
    [Tooltip("Damage Reduce during block")] 
    public float blockReduce = 5;
    private void Start()
    {
        activeHitBoxes = new List<Collider2D>();
        anim = GetComponent<Animator>();
        pb = GetComponent<PlayerBehaviour>();
        ResetAttacks();
    }
    private void Update()
    {
        // No input is handled while the player is dead or Time.timeScale is 0.
        if (pb.dead || Time.timeScale == 0)
            return;
        TriggerBlock();
        TriggerAttack();
    }
    private void TriggerBlock()
    {
        // A block starts when the Block axis reads exactly 1 or the Block button is pressed, and
        // only if not already blocking.
        if (!anim.GetBool("Blocking") && (Input.GetAxis("Block") == 1 || Input.GetButtonDown("Block")))
        {
            anim.SetBool("Blocking", true);
            buttonCooldown = blockAnimation.length;
            foreach (Collider2D hitBox in activeHitBoxes)
            {
                hitBox.enabled = false;
            }
            activeHitBoxes.Clear();
            pb.attacking = true;
            ChangeOrientation(blockPs.transform, 0f);
            pb.damageReduce = blockReduce;
        }
        else if (anim.GetBool("Blocking") == true)
        { 
            // The block particles only start once buttonCooldown, set to the block animation's
            // length and counted down in TriggerAttack, has run out.
            if (buttonCooldown <= 0 && blockPs.isStopped)
            {
                blockPs.Play();
            }
            if (Input.GetAxis("Block") < 1 || Input.GetButtonUp("Block"))
            {
                anim.SetBool("Blocking", false);
                pb.attacking = false;
                blockPs.Stop();
                pb.damageReduce = 0;
            }
        }
    }
    private void TriggerAttack()
    {
        foreach (AttackType attackType in availableAttacks)
        {
            Attack attack = GetAttack(attackType);

            // The first available attack whose button went down this frame is used, and only when
            // no cooldown is left and the player is not flinching.
            if (attack == null || !Input.GetButtonDown(attack.input) || buttonCooldown > 0 || pb.flinching)
                continue;
            anim.SetTrigger(attack.type.ToString());
            curAttack = attack;
            playerMeleeDmg = attack.damage;
            buttonCooldown = attack.animation.length;
            // Combo example: with initialAttacks [Poke, Slash] and Poke linking only to PokePoke,
            // pressing Poke leaves availableAttacks as [PokePoke]; the next attack then also drops
            // Poke's links before adding its own. List.Remove drops only the first match.
            if (previousAttack != null && previousAttack.links != null)
            {
                //removes all previous attacks to avoid abuse of combo chain
                foreach (AttackType previousAttacks in previousAttack.links)
                {
                    availableAttacks.Remove(previousAttacks);
                }
            }
            foreach (AttackType initialAttack in initialAttacks)
            {
                availableAttacks.Remove(initialAttack);
            }
            availableAttacks.AddRange(attack.links);
            availableAttacks.Remove(attackType);
            previousAttack = attack;
            // The list was changed inside this foreach, so leaving the loop here keeps the
            // enumerator from throwing.
            break;
        }
        anim.SetFloat("buttonCooldown", buttonCooldown);

        // Example: a 0.5 s animation with linkInputPeriod 0.2 accepts the next link from 0.5 s
        // until about 0.7 s after the attack; past that ResetAttacks runs every frame, rebuilding
        // the list from initialAttacks while buttonCooldown stays where it stopped.
        if (buttonCooldown > (-linkInputPeriod))
        {
            if (buttonCooldown <= 0f && curAttack != null)
            {
                // AttackEffects reads curAttack, so it has to run before the cooldown reaches 0.
                curAttack = null;
            }
            buttonCooldown -= Time.deltaTime;
        }
        else
        {
            ResetAttacks();
        }
    }
    private void ResetAttacks()
    {
        availableAttacks = new List<AttackType>(initialAttacks);
    }
    private Attack GetAttack(AttackType attackType)
    {
        // Linear search returning the first attack of that type, or null if there is none, which
        // TriggerAttack skips.
        foreach (Attack attack in attacks)
        {
            if (attack.type == attackType)
                return attack;
        }
        return null;
    }
    private void AttackEffects()
    {
        StartCoroutine(EnableHitbox(curAttack.hitBox, curAttack.hitBoxUpTime,
                curAttack.hitBoxRepeat, curAttack.hitboxDownTime));

        ChangeOrientation(curAttack.hitBox.transform, curAttack.hitBoxDist, true);

        // The particles are only restarted once the previous run has fully ended.
        if (curAttack.particleSys && !curAttack.particleSys.IsAlive())
        {
            curAttack.particleSys.Play();
            ChangeOrientation(curAttack.particleSys.transform, curAttack.hitBoxDist);
        }

        switch (curAttack.type)
        {
            case AttackType.Poke:
            case AttackType.PokePoke:
                AudioManager.audioPlay.PlaySound(AudioManager.sounds.playerPoke);
                break;
            case AttackType.Slash:
            case AttackType.SlashSlash:
                AudioManager.audioPlay.PlaySound(AudioManager.sounds.playerSlash);
                break;
            case AttackType.FinalSlash:
                AudioManager.audioPlay.PlaySound(AudioManager.sounds.playerMegaSlash);
                break;
            case AttackType.FinalPoke:
                AudioManager.audioPlay.PlaySound(AudioManager.sounds.playerMegaPoke);
                break;
        }
    }

    /// <summary>
    /// Pulses the hitbox repeatCnt times: with repeatCnt 3, upTime 0.1 and downTime 0.2 it is on
    /// from 0 to 0.1 s, 0.3 to 0.4 s and 0.6 to 0.7 s, with no wait after the last pulse.
    /// </summary>
    private IEnumerator EnableHitbox(Collider2D hitBox, float upTime, int repeatCnt, float downTime)
    {
        pb.attacking = true;
        for (int i = 0; i < repeatCnt; i++)
        {
            // A block ends the attack: the remaining pulses are skipped while it is held, and once
            // its release has cleared pb.attacking.
            if (!pb.attacking || anim.GetBool("Blocking"))
                continue;
            hitBox.enabled = true;
            activeHitBoxes.Add(hitBox);
            yield return new WaitForSeconds(upTime);
            
            // A block in the meantime may already have switched the hitbox off and cleared the
            // list.
            if (hitBox.enabled)
            {
                hitBox.enabled = false;
                activeHitBoxes.Remove(hitBox);
            }

            if (i + 1 != repeatCnt)
                yield return new WaitForSeconds(downTime);
        }
        // A block still held keeps pb.attacking set; its release clears it.
        if (!anim.GetBool("Blocking"))
            pb.attacking = false;
    }
    /// <summary>
    /// Places the object offset units along the facing direction in its parent's space and sets its
    /// world rotation; with flipX, facing left mirrors it on x and every other direction sets scale
    /// x back to 1.
    /// </summary>
    private void ChangeOrientation(Transform objToMove, float offset = 0f, bool flipX = false)
    {
        switch (pb.GetDirection())
        {
            case Direction.Down:
                objToMove.localPosition = Vector2.down * offset;
                objToMove.rotation = Quaternion.Euler(0f, 0f, 0f);
                if (flipX)
                    objToMove.localScale = new Vector3(1f, objToMove.localScale.y, objToMove.localScale.z);
                break;
            case Direction.Left:
                objToMove.localPosition = Vector2.left * offset;
                objToMove.rotation = Quaternion.Euler(0f, 0f, -90f);
                if (flipX)
                    objToMove.localScale = new Vector3(-1f, objToMove.localScale.y, objToMove.localScale.z);
                break;
            case Direction.Right:
                objToMove.localPosition = Vector2.right * offset;
                objToMove.rotation = Quaternion.Euler(0f, 0f, 90f);
                if (flipX)
                    objToMove.localScale = new Vector3(1f, objToMove.localScale.y, objToMove.localScale.z);
                break;
            case Direction.Up:
                objToMove.localPosition = Vector2.up * offset;
                objToMove.rotation = Quaternion.Euler(0f, 0f, 180f);
                if (flipX)
                    objToMove.localScale = new Vector3(1f, objToMove.localScale.y, objToMove.localScale.z);
                break;
        }
    }
}
