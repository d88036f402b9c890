/*
 * Tests saving at the journal and loading through Continue by writing Data.sav into one Play's
 * data folder and starting a second Play on that folder; a final test covers the teleport tile.
 * Talk taps Interact and waits 1.5 s, and the journal is reached by placing the player at (0,
 * 2.3).
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveTests
{
    static string Talk = Play.Tap("Interact") + "wait 1.5;";

    [Fact]
    public void TheJournalSavesOnYesOnlyAndAsksAgainNextTime()
    {
        Play play = Play.NewGame();
        Play.Place("Player", 0f, 2.3f);
        play.Do(Talk);
        Assert.Equal("Would you like to save the game?", Play.Get<Text>("TalkingText").text);
        Assert.Equal("Open", Play.Get<Animator>("Journal").trigger);
        play.Do(Talk + "click Option2; wait 1");
        Assert.Equal("Game has not been saved", Play.Get<Text>("TalkingText").text);
        Assert.Equal("Close", Play.Get<Animator>("Journal").trigger);
        // Answering No writes no Data.sav.
        Assert.False(File.Exists(Path.Combine(play.dataPath, "Data.sav")));

        play.Do(Talk);
        // One Talk after the refusal closes the dialog, and talking again brings the journal's
        // question back from the start.
        Assert.False(UImanager.havingDialog);
        play.Printed();
        play.Do(Talk + Talk + "click Option1; wait 1");
        Assert.Equal("Game has been saved", Play.Get<Text>("TalkingText").text);
        Assert.Equal("Write", Play.Get<Animator>("Journal").trigger);
        Assert.Contains("sound playerSave 1", play.Printed());
        Assert.True(File.Exists(Path.Combine(play.dataPath, "Data.sav")));
    }

    [Fact]
    public void ContinueBringsBackTheQuestLogInventoryAndStatuses()
    {
        Play play = Play.NewGame();
        Play.Place("Player", -3f, 1.3f);
        play.Do(Talk + Talk + Talk + Talk + "click Option1; wait 1;" + Talk);
        QuestManager.questStatusList[1] = QuestStatus.NoQuest;
        Play.Get<UImanager>("Canvas").AddItem("Potion", 2);
        Play.Place("Player", 0f, 2.3f);
        play.Do(Talk + Talk + "click Option1; wait 1;" + Talk);

        // A second Play on the same folder starts anew in memory, so every value checked below
        // comes from Data.sav.
        play = new Play(play.dataPath).Do("click Continue; wait 0.5");
        UImanager ui = Play.Get<UImanager>("Canvas");
        Assert.Equal("Apples for the Farmer\nApple Collected : 0 / 3", ui.questLogs[1].text);
        Assert.Equal(QuestStatus.OnGoing, Play.Get<Villager>("Farmer").questStatus);
        // Two quests, less the one marked NoQuest, leave 1.
        Assert.Equal(1, QuestManager.questLeft);
        Assert.Equal("2", ui.invTexts[0].text);
        Assert.Equal("Potion", ui.invImages[0].sprite.name);

        Play.Get<PlayerBehaviour>("Player").health = 50f;
        play.Do(Play.Tap("Inventory") + "click Slot1");
        Assert.Equal(75f, Play.Get<PlayerBehaviour>("Player").health);
    }

    [Fact]
    public void ContinueWithNoSaveOrAnUnreadableOneStartsANewGame()
    {
        Play play = new Play().Do("click Continue; wait 0.5");
        Assert.Equal(QuestStatus.NotStarted, Play.Get<Villager>("Farmer").questStatus);
        Assert.Equal("", Play.Get<UImanager>("Canvas").questLogs[1].text);

        File.WriteAllText(Path.Combine(play.dataPath, "Data.sav"), "not a save");
        new Play(play.dataPath).Do("click Continue; wait 0.5");
        // A Data.sav that holds no readable save also falls back to a new game, with two quests
        // left and no items.
        Assert.Equal(2, QuestManager.questLeft);
        Assert.Equal("", Play.Get<UImanager>("Canvas").invTexts[0].text);
    }

    [Fact]
    public void ATeleportTileFadesToItsSceneAndPlacesThePlayerBesideTheTileBack()
    {
        Play play = Play.NewGame();
        EnemyBehaviour slime = Play.Place("Slime", 0f, -0.9f).GetComponent<EnemyBehaviour>();
        // The poke gives the slime a health bar, so the test can see that the scene change removes
        // it.
        play.Do(Play.Tap("Fire1") + "wait 0.2");
        Assert.NotNull(slime.currentHP);
        Play.Place("Slime", 10f, -4f);
        // On the tile at (0, -7.4), the teleport starts within 0.06 s: the sound plays, the player
        // is disabled and its velocity is zero.
        PlayerBehaviour player = Play.Place("Player", 0f, -7.4f).GetComponent<PlayerBehaviour>();
        play.Printed();
        play.Do("wait 0.06");
        Assert.Contains("sound playerTransport 1", play.Printed());
        Assert.False(player.enabled);
        Assert.Equal(Vector2.zero, player.rb2d.velocity);

        play.Do("wait 0.6");
        Assert.Equal(new[] { "music dungeonBGM 1", "scene Dungeon" }, play.Printed().Trim().Split('\n'));
        Assert.Empty(GameObject.FindGameObjectsWithTag("enemyHP"));
        play.Do("wait 0.1");
        // The player arrives beside the dungeon's tile back and stays disabled during the fade,
        // walking only after a further 0.6 s.
        Assert.Equal(new Vector3(0f, -4.7f, 0f).ToString(), player.transform.position.ToString());
        Assert.False(player.enabled);
        play.Do("wait 0.6; axis Horizontal 1; wait 0.5");
        Assert.True(player.enabled);
        Assert.True(player.transform.position.x > 1f);
    }
}
