using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Every quest in the game, as the quest data file holds them.
/// </summary>
[XmlRoot("QuestContainer")]
public class QuestContainer
{
    [XmlArrayItem(typeof(ItemQuest))]
    [XmlArrayItem(typeof(LocationQuest))]
    public List<Quest> quests = new List<Quest>();
}

/// <summary>
/// Shared quest state: the quests, read from the data file that ships with the game, and the
/// status of each, indexed alike.
/// </summary>
public static class QuestManager
{
    public static QuestContainer qc = Load(Path.Combine(Application.streamingAssetsPath, "Quests.xml"));

    //a new game starts with every quest NotStarted; a loaded game replaces this list
    public static List<QuestStatus> questStatusList = new List<QuestStatus>(new QuestStatus[qc.quests.Count]);

    /// <summary>
    /// Quests not yet turned in. Counted from questStatusList, so it is right for a new game and
    /// for a loaded one; Villager marks the quest NoQuest before counting down, so the count
    /// already holds the turn-in and a value set here is not kept.
    /// </summary>
    public static int questLeft
    {
        get { return questStatusList.FindAll(status => status != QuestStatus.NoQuest).Count; }
        set { }
    }

    private static QuestContainer Load(string path)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(QuestContainer));
        using (FileStream file = new FileStream(path, FileMode.Open))
        {
            return (QuestContainer)serializer.Deserialize(file);
        }
    }
}
