/*
 * Plays the player's walking, attacks, blocking, damage and pickups in the village of a new game,
 * checking positions, sounds, animator flags and effects after fixed waits. The scene's Slime is
 * moved next to the player with Play.Place to act as target or attacker.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void WalkingTurnsThePlayerAndAWallStopsItWhileTheCameraKeepsInsideItsLocks()
    {
        Play.NewGame().Do("axis Horizontal -1; wait 8");
        PlayerBehaviour player = Play.Get<PlayerBehaviour>("Player");
        Assert.Equal(Direction.Left, player.GetDirection());
        // Eight seconds of walking left end at the wall at x = -20.2, and the camera stops at -20
        // + 5 × 1280 / 720 ≈ -11.11.
        Assert.Equal(-20.2f, player.transform.position.x, 2);
        Assert.Equal(-20f + 5f * 1280f / 720f, Camera.main.transform.position.x, 2);
    }

    [Fact]
    public void PokesLinkIntoAComboOnlyWithinTheLinkPeriod()
    {
        Play play = Play.NewGame();
        play.Printed();
        // Each tap starts 0.12, 0.42, 0.52 and 1.02 s after the one before (its wait plus the
        // tap's 0.02 s); five taps give four sounds, and only one of them is playerMegaPoke.
        play.Do(Play.Tap("Fire1") + "wait 0.1;" + Play.Tap("Fire1") + "wait 0.4;" + Play.Tap("Fire1") + "wait 0.5;" + Play.Tap("Fire1") + "wait 1;" + Play.Tap("Fire1") + "wait 0.2");
        Assert.Equal(new[] { "sound playerPoke 1", "sound playerPoke 1", "sound playerMegaPoke 1", "sound playerPoke 1" },
            play.Printed().Trim().Split('\n'));
    }

    [Fact]
    public void APokeHurtsAnEnemyInFrontAndNotOneBehind()
    {
        Play play = Play.NewGame();
        EnemyBehaviour slime = Play.Place("Slime", 0.9f, 0f).GetComponent<EnemyBehaviour>();
        // Facing left, the poke misses the slime 0.9 units to the right, so its health stays at 1.
        play.Do("axis Horizontal -1; wait 0.04; axis Horizontal 0;" + Play.Tap("Fire1") + "wait 0.3");
        Assert.Equal(1f, slime.EnemyHealth);

        play.Do("axis Horizontal 1; wait 0.04; axis Horizontal 0; wait 1;" + Play.Tap("Fire1") + "wait 0.2");
        Assert.Equal(0.75f, slime.EnemyHealth, 3);
        GameObject bar = slime.currentHP;
        Assert.Equal("enemyHP", bar.tag);
        Assert.Equal("Canvas", bar.transform.parent.name);
        Assert.Equal("5", GameObject.Find("DamageText(Clone)").GetComponent<TextMesh>().text);
        Assert.NotNull(GameObject.Find("HitEffect(Clone)"));

        // The second pulse of PokePoke hits again, and the bar is reused.
        play.Do("wait 0.2;" + Play.Tap("Fire1") + "wait 0.4");
        // Going from 0.75 to 0.25 is two more hits of 0.25 each.
        Assert.Equal(0.25f, slime.EnemyHealth, 3);
        Assert.Same(bar, slime.currentHP);
        Assert.Single(GameObject.FindGameObjectsWithTag("enemyHP"));
        play.Do("wait 2");
        Assert.Null(GameObject.Find("DamageText(Clone)"));
        Assert.Null(GameObject.Find("HitEffect(Clone)"));
    }

    [Fact]
    public void BlockingEndsAnAttackAndTakesBlockReduceOffAHit()
    {
        Play play = Play.NewGame();
        PlayerBehaviour player = Play.Get<PlayerBehaviour>("Player");
        Play.Place("Slime", 2f, 0f);
        play.Do(Play.Tap("Fire1") + "wait 0.48;" + Play.Tap("Fire1") + "wait 0.14; press Block; wait 0.12");
        // The second pulse of PokePoke stays off, and the block holds the player once the attack is over.
        Assert.False(Play.Get<Collider2D>("PokeHitBox").enabled);
        Assert.True(player.GetComponent<Animator>().GetBool("Blocking"));
        // While Block is held, damageReduce is 5, but the effect only plays once a hit lands.
        Assert.Equal(5f, player.damageReduce);
        Assert.False(Play.Get<ParticleSystem>("BlockEffect").IsAlive());
        play.Do("axis Horizontal 1; wait 0.4; axis Horizontal 0");
        Assert.Equal(0f, player.transform.position.x);

        play.Do("wait 4");
        Assert.True(Play.Get<ParticleSystem>("BlockEffect").IsAlive());
        // An unblocked slime hit costs 10 (15 to 5 in the next test); blocked, it costs 10 - 5 =
        // 5, so 100 becomes 95.
        Assert.Equal(95f, player.health);
        play.Do("release Block; wait 0.1");
        Assert.False(player.GetComponent<Animator>().GetBool("Blocking"));
        Assert.Equal(0f, player.damageReduce);
        Assert.False(Play.Get<ParticleSystem>("BlockEffect").IsAlive());
    }

    [Fact]
    public void AHitFlinchesThePlayerAndAtZeroHealthTheGameIsOver()
    {
        Play play = Play.NewGame();
        PlayerBehaviour player = Play.Get<PlayerBehaviour>("Player");
        player.health = 15f;
        Play.Place("Slime", 2f, 0f);
        // Steps 0.02 s at a time until the slime's first hit lands, whenever that is.
        while (player.health == 15f)
        {
            play.Do("wait 0.02");
        }
        Assert.Equal(5f, player.health);
        Assert.True(player.flinching);
        play.Do(Play.Tap("Fire1") + "wait 0.2");
        Assert.DoesNotContain("playerPoke", play.Printed());

        play.Do("wait 3.2");
        Assert.True(player.dead);
        // At 5 health the next 10-point hit kills; death comes within 3.2 s, but the GameOver
        // scene only loads during the next 0.6 s.
        Assert.DoesNotContain("scene GameOver", play.Printed());
        play.Do("wait 0.6");
        Assert.Contains("scene GameOver", play.Printed());
    }

    [Fact]
    public void HitsOnTheTreeRustleAndDropApplesThatArePickedUpOnceLanded()
    {
        Play play = Play.NewGame();
        Play.Place("Player", -8f, 0.9f);
        int rustles = 0;
        GameObject apple = null;
        while (apple == null)
        {
            play.Do("axis Vertical 1; wait 0.02; axis Vertical 0;" + Play.Tap("Fire1") + "wait 0.2");
            rustles += GameObject.Find("Rustle(Clone)") != null ? 1 : 0;
            apple = GameObject.Find("Apple");
        }
        Assert.True(rustles > 0);
        // A falling apple has its collider off; after 1.2 s it rests at y = 0 with the collider
        // on, so it can be picked up.
        Assert.False(apple.GetComponent<BoxCollider2D>().enabled);
        play.Do("wait 1.2");
        Assert.Equal(0f, apple.transform.position.y);
        Assert.True(apple.GetComponent<BoxCollider2D>().enabled);

        // Standing over the landed apple destroys it and puts one Apple in the inventory.
        Play.Place("Player", apple.transform.position.x, 0.5f);
        play.Do("wait 0.1");
        Assert.True(apple == null);
        Assert.Equal(1, Play.Get<UImanager>("Canvas").CountItems("Apple"));
    }
}
