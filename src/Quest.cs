/*
 * Plain data for quests, filled in and written out by the quest and save serializers. A Quest
 * carries the dialog pages for offering the quest, for while it is not done and for turning it in.
 * Each derived type adds a single objective: an item to bring or a scene to visit. Information and
 * Completion build on Dialog's pages, adding the answers to pick from and the reward given.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// A quest a villager gives. Read from the quest data file and saved inside SaveData, so both
/// serializers are told of the derived quest types.
/// </summary>
[System.Serializable]
[KnownType(typeof(ItemQuest))]
[KnownType(typeof(LocationQuest))]
public class Quest
{
    [Tooltip("Index of the quest in the quest lists, as text")]
    public string id;
    [Tooltip("Name shown in the quest log")]
    public string name;
    [Tooltip("Pages shown when the quest is offered, with the answers to choose from")]
    public Information information;
    [Tooltip("Page shown while the quest is not done yet")]
    public Dialog incompletion;
    [Tooltip("Pages shown when the quest is turned in, with the reward")]
    public Completion completion;
}

/// <summary>
/// Only the objective is added here; the name, pages and reward still come from the Quest fields it
/// inherits.
/// </summary>
[System.Serializable]
public class ItemQuest : Quest
{
    [Tooltip("Item and how many of it the player has to bring")]
    public Item itemObjective;
}

[System.Serializable]
public class LocationQuest : Quest
{
    [Tooltip("Scene the player has to visit")]
    public string locationObjective;
}

[System.Serializable]
public class Dialog
{
    [Tooltip("Pages of text, shown one by one")]
    public List<string> chatBoxes;
}

[System.Serializable]
public class Information : Dialog
{
    [Tooltip("Options the player can pick on the last page")]
    public List<Answer> answers;
}

[System.Serializable]
public class Answer
{
    [Tooltip("Text on the option button")]
    public string option;
    [Tooltip("What the villager says when this option is picked")]
    public string reply;
}

[System.Serializable]
public class Completion : Dialog
{
    [Tooltip("Item given when the quest is turned in")]
    public Reward reward;
}

[System.Serializable]
public class Reward
{
    [Tooltip("Name of the item given")]
    public string item;
    /// <summary>
    /// Being text, the count has to be parsed into a number wherever it is used as one.
    /// </summary>
    [Tooltip("How many are given, as text")]
    public string quantity;
}
