/*
 * Binds an NPC to one quest by index. On Start it reads the quest and its status from
 * QuestManager's shared lists and sets the body and quest-symbol animators to match. ChangeStatus
 * writes the new status to both the villager and the shared list, so a later Start reads it back.
 * Reaching NoQuest decrements QuestManager.questLeft and loads the victory scene once it is zero
 * or below.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Villager : MonoBehaviour
{
    //the default stats, and the default Animator
    [Tooltip("Name of the NPC")]
    public string villagerName = "Jane Doe";

    [Tooltip("Current dialog shown to the player")]
    public string message = "Hello there hero";

    [Tooltip("Greeting used when there are no more quest")]
    public string defaultGreeting = "Ola senor";

    /// <summary>
    /// Index into both QuestManager.questStatusList and QuestManager.qc.quests, so it must be in
    /// range for both.
    /// </summary>
    [Tooltip("Quest the NPC can give the player")]
    public int questToLoad;
    [HideInInspector]
    public Quest quest;
    [HideInInspector]
    public QuestStatus questStatus;
    Animator anim;
    Animator questSymbolAnim;

    string victoryScene = "Victory";

    void Start()
    {
        questStatus = QuestManager.questStatusList[questToLoad];
        quest = QuestManager.qc.quests[questToLoad];
        anim = GetComponent<Animator>(); //for chatting sentence and dancing and stuff

        // The quest symbol's Animator must sit on the first child; GetChild(0) throws if there are
        // no children.
        questSymbolAnim = transform.GetChild(0).GetComponent<Animator>(); //symbol

        // NotStarted and Accepted fall to default, leaving both animators in their initial states.
        switch (questStatus)
        {
            case QuestStatus.OnGoing:
            case QuestStatus.Completed:
                anim.SetTrigger("Idle");
                questSymbolAnim.SetTrigger("Ongoing");
                break;


            case QuestStatus.NoQuest:
                anim.SetTrigger("Idle");
                questSymbolAnim.SetTrigger("Completed");
                break;

            default:
                break;

        }
    }

    public void ChangeStatus(QuestStatus newQuestStatus)
    {
        questStatus = newQuestStatus;
        QuestManager.questStatusList[questToLoad] = newQuestStatus;

        switch (newQuestStatus)
        {
            case QuestStatus.NoQuest:

                QuestManager.questLeft--;
                questSymbolAnim.SetTrigger("Completed");

                //loading victory screen when player already complete all the quest
                if(QuestManager.questLeft <= 0)
                {
                    // For example, questLeft 1 becomes 0 here and the Victory scene loads.
                    SceneManager.LoadScene(victoryScene);
                }
                break;

            case QuestStatus.OnGoing:
                questSymbolAnim.SetTrigger("Ongoing");
                break;

            default:
                break;

        }
    }

    /// <summary>
    /// Forwards any trigger name to the body animator, such as Talk, Idle or Wave from UImanager.
    /// </summary>
    public void ChangeAnimation(string animationTrigger)
    {
        anim.SetTrigger(animationTrigger);
    }

}
