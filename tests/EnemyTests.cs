/*
 * Scripts each enemy type through short runs with Play and checks its state, position, printed
 * sounds and spawned objects after fixed waits. Each test starts from Play.NewGame or
 * Play.Dungeon, moves scene objects with Play.Place and advances time with Do. A Printed call
 * clears the log before the part whose sounds are counted, so each count covers only that part.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void AMeleeEnemySteersRoundAWallToChaseAndWandersOnceThePlayerIsAway()
    {
        Play play = Play.NewGame();
        Play.Place("Player", 5f, -4f);
        EnemyBehaviour slime = Play.Place("Slime", 8.5f, -4f).GetComponent<EnemyBehaviour>();
        play.Do("wait 0.1");
        Assert.Equal(EnemyBehaviour.State.Follow, slime.state);
        // The steering ray points almost straight down, with y below -0.9, instead of left along
        // the row toward the player; this is how the test sees the slime going round the wall.
        Assert.True(slime.rayDirection.y < -0.9f);
        play.Do("wait 3");
        Assert.True(slime.transform.position.x < 7f);

        // At (-12, 8) the player is far away, and a tenth of a second is enough for the slime to
        // drop back to Idle.
        Play.Place("Player", -12f, 8f);
        play.Do("wait 0.1");
        Assert.Equal(EnemyBehaviour.State.Idle, slime.state);
    }

    [Fact]
    public void AKilledEnemyLosesItsBarAndDropsItsItemAfterItsDeathDelay()
    {
        Play play = Play.NewGame();
        EnemyBehaviour slime = Play.Place("Slime", 0f, -0.9f).GetComponent<EnemyBehaviour>();
        // Set low so that the first poke kills it; in PlayerTests a poke shows 5 damage.
        slime.EnemyHP = 4f;
        play.Printed();
        play.Do(Play.Tap("Fire1") + "wait 0.2");
        Assert.True(slime.GetComponent<Animator>().GetBool("Death"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("enemyHP"));
        Assert.Null(GameObject.Find("Potion"));
        // A hit during the death delay finds it dead.
        play.Do("wait 0.2;" + Play.Tap("Fire1") + "wait 0.3");
        // The log spans both taps since the Printed call before the first one, so a single hit
        // sound shows that the second poke did no hit.
        Assert.Single(play.Printed().Split('\n'), line => line == "sound enemyHit 1");
        Assert.True(slime == null);
        Assert.Empty(GameObject.FindGameObjectsWithTag("enemyHP"));
        Assert.NotNull(GameObject.Find("DeathEffect(Clone)"));
        Assert.NotNull(GameObject.Find("Potion").GetComponent<ItemBehaviour>());
    }

    [Fact]
    public void TheRangedEnemyThrowsASpreadWhoseMiddleShurikenHitsThePlayer()
    {
        Play play = Play.Dungeon();
        PlayerBehaviour player = Play.Place("Player", -3f, 0f).GetComponent<PlayerBehaviour>();
        play.Printed();
        play.Do("wait 2.1");
        GameObject[] shurikens = System.Array.FindAll(Host.Roots(), o => o.name == "Shuriken(Clone)");
        Assert.Equal(3, shurikens.Length);
        Vector3 first = shurikens[0].transform.up, middle = shurikens[1].transform.up;
        Assert.Equal(1f, middle.x, 3);
        // For unit vectors the dot product is the cosine of the angle between them, so cos(pi/12)
        // ≈ 0.966 puts the outer shuriken 15 degrees off the middle one.
        Assert.Equal(System.Math.Cos(System.Math.PI / 12), first.x * middle.x + first.y * middle.y, 3);
        play.Do("wait 2.5");
        Assert.Equal(95f, player.health);
        // Counting the split pieces gives the occurrences: 3 pieces mean two throw sounds in 4.6
        // s.
        Assert.Equal(2, play.Printed().Split("sound enemyShuriken").Length - 1);
    }

    [Fact]
    public void TheChargeEnemyWindsUpThenChargesThroughAsATriggerAndStops()
    {
        Play play = Play.Dungeon();
        PlayerBehaviour player = Play.Place("Player", 4f, 0f).GetComponent<PlayerBehaviour>();
        ChargeEnemy boar = Play.Place("Boar", 7f, 0f).GetComponent<ChargeEnemy>();
        play.Do("wait 0.1");
        Assert.Equal(3f, boar.GetComponent<Animator>().speed);
        play.Do("wait 1");
        // By 1.1 s the collider is a trigger and Charge is set, so the boar runs through the
        // player instead of being stopped by it.
        Assert.True(boar.GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal("Charge", boar.GetComponent<Animator>().trigger);
        play.Do("wait 0.3");
        Assert.Equal(85f, player.health);
        Assert.True(boar.transform.position.x < 5f);
        play.Do("wait 0.4");
        Assert.False(boar.GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal(0f, boar.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void TheBombEnemyChasesBlinksAndExplodesOnce()
    {
        Play play = Play.Dungeon();
        PlayerBehaviour player = Play.Place("Player", 0f, 2.5f).GetComponent<PlayerBehaviour>();
        BombEnemy bomber = Play.Place("Bomber", 0f, 5f).GetComponent<BombEnemy>();
        play.Printed();
        play.Do("wait 0.1");
        Color first = bomber.GetComponent<SpriteRenderer>().color;
        play.Do("wait 0.2");
        Assert.NotEqual(first, bomber.GetComponent<SpriteRenderer>().color);
        Assert.True(bomber.transform.position.y < 4.8f);
        play.Do("wait 3");
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.Equal(80f, player.health);
        play.Do("wait 0.5");
        Assert.True(bomber == null);
        // Only one explosion sound over the whole run, although the bomber still exists for up to
        // half a second after the blast.
        Assert.Single(play.Printed().Split('\n'), line => line == "sound enemyskullExplosion 1");
    }

    [Fact]
    public void TheBossLocksTheDoorSendsSkullsAndFreesTheDoorWhenItDies()
    {
        Play play = Play.Dungeon();
        BossEnemy boss = Play.Get<BossEnemy>("Lich");
        Assert.True(boss.lockDoor.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal("BossHP(Clone)", boss.currentHP.name);
        play.Do("axis Vertical -1; wait 0.5; axis Vertical 0");
        Assert.Equal(-5f, Play.Get<Transform>("Player").position.y, 2);

        play.Printed();
        // Polls in 0.02 s steps until the first follow skull exists, so the check does not rely on
        // the exact spawn timing.
        while (GameObject.Find("FollowSkull(Clone)") == null)
        {
            play.Do("wait 0.02");
        }
        Assert.NotNull(GameObject.Find("SkullSpawn(Clone)"));
        Assert.Contains("sound enemyBossSSkull 1", play.Printed());

        boss.eniHealth = 0.2f;
        play.Do("wait 4");
        Assert.Contains("sound enemyBossFSkull 1", play.Printed());
        Assert.Equal(8, System.Array.FindAll(Host.Roots(), o => o.name == "Skull(Clone)").Length);

        boss.EnemyHP = 1f;
        // EnemyHP 1 makes the next poke fatal; the player is put 1.2 below the boss and briefly
        // pushed up so that it faces the boss.
        Play.Place("Player", boss.transform.position.x, boss.transform.position.y - 1.2f);
        play.Do("axis Vertical 1; wait 0.02; axis Vertical 0;" + Play.Tap("Fire1") + "wait 0.4;" + Play.Tap("Fire1") + "wait 0.2");
        // Two pokes 0.4 s apart give one death sound, because the second one finds the boss
        // already dead.
        Assert.Single(play.Printed().Split('\n'), line => line == "sound enemyBossDeath 1");
        Assert.True(boss.lockDoor == null);
        Assert.Empty(GameObject.FindGameObjectsWithTag("enemyHP"));
    }
}
