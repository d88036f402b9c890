/*
 * Talks to villagers through Play to check how quests are offered, accepted, refused, turned in
 * for items or for travel, and how the inventory acts. Said reads the dialogue text on screen.
 * Progress is read from the villager, from QuestManager.questStatusList and from the Canvas quest
 * logs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QuestTests
{
    /// <summary>
    /// The trailing semicolon keeps chained copies and the commands after them as separate lines
    /// for Play.Do.
    /// </summary>
    static string Talk = Play.Tap("Interact") + "wait 1.5;";

    static string Said()
    {
        return Play.Get<Text>("TalkingText").text;
    }

    [Fact]
    public void AVillagerOffersItsQuestPageByPageAndYesAcceptsIt()
    {
        Play play = Play.NewGame().Do(Play.Tap("Interact") + "wait 0.5");
        Assert.False(UImanager.havingDialog);

        Villager farmer = Play.Get<Villager>("Farmer");
        Play.Place("Player", -3f, 1.3f);
        play.Do(Play.Tap("Interact") + "wait 0.1");
        Assert.Equal("Farmer", Play.Get<Text>("NameText").text);
        Assert.Equal("Hello", Said());
        // Only 0.1 s in, the text was just "Hello"; a second tap with no wait shows the whole line
        // at once.
        play.Do(Play.Tap("Interact"));
        Assert.Equal("Hello there, hero.", Said());
        play.Do(Talk + Talk + Talk);
        Assert.Equal("Would you bring me three apples?", Said());
        Assert.Equal("Yes", GameObject.Find("Option1").GetComponentInChildren<Text>().text);

        play.Do("click Option1; wait 1");
        Assert.Equal(QuestStatus.Accepted, farmer.questStatus);
        Assert.Equal("Thank you! Three apples, please.", Said());
        Assert.Equal("Apples for the Farmer\nApple Collected : 0 / 3", Play.Get<Text>("Quest1").text);
        play.Do(Talk + "axis Horizontal 1; wait 0.5");
        // Closing the talk and walking off moves the quest from Accepted to OnGoing, and the
        // player can walk again.
        Assert.Equal(QuestStatus.OnGoing, QuestManager.questStatusList[0]);
        Assert.Equal("Ongoing", farmer.transform.GetChild(0).GetComponent<Animator>().trigger);
        Assert.True(Play.Get<Transform>("Player").position.x > -2f);
    }

    [Fact]
    public void NoLeavesTheQuestToBeOfferedAgain()
    {
        Play play = Play.NewGame();
        Play.Place("Player", -3f, 1.3f);
        play.Do(Talk + Talk + Talk + Talk + "click Option2; wait 1");
        Assert.Equal("Oh well, maybe another time.", Said());
        play.Do(Talk);
        Assert.Equal("Wave", Play.Get<Animator>("Farmer").trigger);
        // Refusing leaves the quest NotStarted, so the next talk offers it again from its first
        // line.
        Assert.Equal(QuestStatus.NotStarted, QuestManager.questStatusList[0]);
        Assert.False(UImanager.havingDialog);
        play.Do(Talk);
        Assert.Equal("Hello there, hero.", Said());
    }

    [Fact]
    public void AnItemQuestIsTurnedInWithEnoughItemsForItsReward()
    {
        Play play = Play.NewGame();
        UImanager ui = Play.Get<UImanager>("Canvas");
        Play.Place("Player", -3f, 1.3f);
        play.Do(Talk + Talk + Talk + Talk + "click Option1; wait 1;" + Talk);
        ui.AddItem("Apple", 2);
        Assert.Equal("Apples for the Farmer\nApple Collected : 2 / 3", ui.questLogs[1].text);
        play.Do(Talk);
        // With two of three apples the farmer only asks again, and the next talk closes the
        // dialog.
        Assert.Equal("I still need three apples.", Said());
        play.Do(Talk);
        Assert.False(UImanager.havingDialog);

        ui.AddItem("Apple");
        play.Do(Talk);
        Assert.Equal("These apples look lovely!", Said());
        Assert.Equal(0, ui.CountItems("Apple"));
        play.Do(Talk + Talk);
        // Two Talks after the turn-in, two potions have been given and the log entry is emptied.
        Assert.Equal(2, ui.CountItems("Potion"));
        Assert.Equal("", ui.questLogs[1].text);
        Assert.Equal(QuestStatus.NoQuest, Play.Get<Villager>("Farmer").questStatus);
        Assert.Equal("Completed", Play.Get<Transform>("Farmer").GetChild(0).GetComponent<Animator>().trigger);
        play.Do(Talk);
        Assert.Equal("Lovely weather for apples.", Said());
    }

    [Fact]
    public void ALocationQuestIsCompletedByTravelAndTheLastTurnInIsTheVictory()
    {
        Play play = Play.NewGame();
        // NoQuest is the state a turned-in quest ends in, so marking quest 0 leaves the quest of
        // the villager at (3, 1.3) as the last one.
        QuestManager.questStatusList[0] = QuestStatus.NoQuest;
        Play.Place("Player", 3f, 1.3f);
        play.Do(Talk + Talk + Talk + "click Option1; wait 1;" + Talk);
        // One second left and three seconds down reach the dungeon tile, and arriving completes
        // the location quest.
        play.Do("axis Horizontal -1; wait 1; axis Horizontal 0; axis Vertical -1; wait 3; axis Vertical 0; wait 1.5");
        Assert.Equal(QuestStatus.Completed, QuestManager.questStatusList[1]);
        Assert.Equal("Into the Dungeon\nDungeon Visited", Play.Get<UImanager>("Canvas").questLogs[1].text);

        // With the Door removed, walking down again leads back to the village, where the quest is
        // turned in.
        Object.Destroy(GameObject.Find("Door"));
        play.Do("axis Vertical -1; wait 1; axis Vertical 0; wait 1.5");
        Play.Place("Player", 3f, 1.3f);
        play.Printed();
        play.Do(Talk);
        Assert.Equal("You made it back from the dungeon!", Said());
        play.Do(Talk + Talk);
        Assert.Equal("Here, take this gem.", Said());
        play.Do(Talk);
        Assert.Equal(1, Play.Get<UImanager>("Canvas").CountItems("Gem"));
        Assert.Contains("scene Victory", play.Printed());
    }

    [Fact]
    public void PickedUpItemsStackAndAHealingSlotHealsUntilItEmpties()
    {
        Play play = Play.NewGame();
        PlayerBehaviour player = Play.Get<PlayerBehaviour>("Player");
        GameObject potion = Play.Get<EnemyBehaviour>("Slime").itemDrop;
        Object.Instantiate(potion, new Vector3(0.4f, 0f, 0f), Quaternion.identity).name = "Potion";
        Object.Instantiate(potion, new Vector3(-0.4f, 0f, 0f), Quaternion.identity).name = "Potion";
        play.Do(Play.Tap("Inventory") + "axis Horizontal 1; wait 0.02");
        float x = player.transform.position.x;
        play.Do("wait 0.5");
        // While the inventory is open the held axis does not move the player, and both potions
        // share one slot with a count of 2.
        Assert.Equal(x, player.transform.position.x);
        Assert.Equal("2", Play.Get<Text>("Count").text);

        player.health = 50f;
        play.Do("click Slot1");
        // Each potion heals 25: 50 to 75, then 75 to 100, after which the emptied slot has no
        // sprite and no count.
        Assert.Equal(75f, player.health);
        Assert.Equal("1", Play.Get<Text>("Count").text);
        play.Do("click Slot1");
        Assert.Equal(100f, player.health);
        Assert.Null(GameObject.Find("Icon").GetComponent<Image>().sprite);
        Assert.Equal("", GameObject.Find("Count").GetComponent<Text>().text);

        play.Do(Play.Tap("Inventory") + "wait 0.5");
        Assert.Null(GameObject.Find("Inventory"));
        Assert.True(player.transform.position.x > x + 1f);
        play.Do(Play.Tap("QuestLog"));
        Assert.NotNull(GameObject.Find("QuestLog"));
        play.Do(Play.Tap("QuestLog"));
        Assert.Null(GameObject.Find("QuestLog"));

        Play.Place("Player", -3f, 1.3f);
        // The axis still held from earlier is released first; with a dialog open after Interact,
        // the Inventory key opens nothing.
        play.Do("axis Horizontal 0;" + Play.Tap("Interact") + Play.Tap("Inventory"));
        Assert.Null(GameObject.Find("Inventory"));
    }
}
