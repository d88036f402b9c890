/// <summary>
/// Where a quest stands. NotStarted comes first, so a new game's list starts with it.
/// </summary>
public enum QuestStatus
{
    NotStarted,
    Accepted,
    OnGoing,
    Completed,
    NoQuest
}
