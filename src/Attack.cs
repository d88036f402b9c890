/*
 * Serializable description of one player attack, edited in the Inspector and looked up by type in
 * CombatManager, which uses it to fire the animation trigger, set the damage, time the hitbox
 * pulses and build the next set of allowed combo attacks.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Attack
{
    [Tooltip("Type of attack to be carried out, also the animation trigger triggered when the attack is done")]
    public AttackType type;
    [Tooltip("One animation from said blendtree")]
    public AnimationClip animation;
    [Tooltip("What button is pressed to trigger this attack")]
    public string input;
    [Tooltip("Hitbox to be used for this attack")]
    public Collider2D hitBox;
    [Tooltip("Distance the centre of the hitbox should be from the player")]
    public float hitBoxDist;
    [Tooltip("How long the hitbox is active")]
    public float hitBoxUpTime;
    [Tooltip("How long to wait between each activation of the hitbox")]
    public float hitboxDownTime;
    [Tooltip("The particle system to play when this attack is done")]
    public ParticleSystem particleSys;
    /// <summary>
    /// After this attack, these types replace the starting attacks as the ones that may be used
    /// next.
    /// </summary>
    [Tooltip("What attacks can be done immediately after this one")]
    public List<AttackType> links;
    [Tooltip("How much damage is done by this attack")]
    public int damage = 3;
    [Tooltip("How many times the hitbox is activated")]
    public int hitBoxRepeat = 1;
}
