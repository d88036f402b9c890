using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/*===============================================
 * Item Class
 * Is the items in the inventory array list only
 *===============================================
 */
[System.Serializable]
public class Item
{
    /// <summary>
    /// Matched against ItemData by name. RemoveItem clears the slot as soon as quantity reaches
    /// zero or below.
    /// </summary>
    [Tooltip("How much of the item is there")]
    public int quantity;                    //the quantity of a item
    [Tooltip("Name of the item")]
    public string name = string.Empty;      //name of the item
    public Item(string _name, int _quantity)
    {
        name = _name;
        quantity = _quantity;
    }

    //for the quest data file, whose reader needs a constructor without parameters
    private Item()
    {
    }

}

/*===============================================
 * UIManager Class
 * Is like the main control the panel and inventory
 * 
 *===============================================
 */
public class UImanager : MonoBehaviour
{

    GameObject talkingPanel;                        //main panel
    GameObject optionsPanel;                        //yes/no panel

    Text talkingText;                               //text to be print out for talking panel chat box
    Text nameText;                                  //the text to print inside the talking panel(name of NPCs)
    
    /// <summary>
    /// True while RevealText is running. EndConversation ignores input until it clears.
    /// </summary>
    bool printing = false;                          //TextByTextUI control variable
    float textSpeed = 0.01f;                        //how fast the text print out

    /// <summary>
    /// curPage indexes the chatBoxes of the current dialog, and totalPage holds its count.
    /// </summary>
    int curPage = 0;                                //the firt page of talking
    int totalPage;                                  //total pages for talking
    /// <summary>
    /// Stays null until an option is clicked, and a non-null value stops the options panel from
    /// opening again.
    /// </summary>
    string answer;                                  //the answer that the player answer
    Text[] buttonTexts;                             //button yes/no
    [HideInInspector]
    public Animator bookAnim;                       //animator to be play in the ending scene


    [HideInInspector]
    public Villager curVillager;                    //little getter and setter usage
    PlayerBehaviour player;                         //get player script for getter and setter
    [HideInInspector]
    public static bool havingDialog = false;        //for cant press key when having a talking show

    //for quest log
    GameObject questLogPanel;                       //the whole panel for quest log
    [HideInInspector]
    public Text[] questLogs;                        //array of all the text inside the questLogPanel
    [HideInInspector]
    public Quest[] activeQuest;                     //array of player current active quests

    //for inventory
    [HideInInspector]
    public GameObject inventoryPanel;               //Inventory Panel to show
    Button[] invSlots;                              //button only active when it got the item and make it to be clickable
    [HideInInspector]
    public Image[] invImages;                       //Array of item image(possible, yes, need)
    [HideInInspector]
    public Text[] invTexts;                         //Array of Item quantity of a item
    [Tooltip("Items available in the game")]
    public ItemData[] itemDataBase;                 //ItemDatabase - get all the item information

    [HideInInspector]
    public Item[] inventoryArray;                   //Inventory Array - The most IMPORTANT one - container of all the item the player have

    string gameSaveQuestion = "Would you like to save the game?";
    string gameSavedText = "Game has been saved";
    string gameNotSavedText = "Game has not been saved";

    bool doneSaving = false;

   
    void Start()
    {
        //Basic setup
        player = FindObjectOfType<PlayerBehaviour>();

        // GameObject.Find only returns active objects, so these panels must start active. They are
        // hidden at the end of Start.
        nameText = GameObject.Find("NameText").GetComponent<Text>();
        talkingText = GameObject.Find("TalkingText").GetComponent<Text>();
        talkingPanel = GameObject.Find("TalkingPanel");
        optionsPanel = GameObject.Find("OptionsPanel");
        questLogPanel = GameObject.Find("QuestLog");
        inventoryPanel = GameObject.Find("Inventory");

        // Gathered while the panel is still active, because GetComponentsInChildren skips inactive
        // children by default.
        questLogs = questLogPanel.GetComponentsInChildren<Text>();
        // questLogs[0] is never written here. Quest slot i is shown in questLogs[i + 1], so 6
        // texts give 5 quest slots.
        activeQuest = new Quest[questLogs.Length - 1];

        invSlots = inventoryPanel.GetComponentsInChildren<Button>();

        List<Text> textsToAdd = new List<Text>();
        List<Image> imagesToAdd = new List<Image>();

        int i = 0;
        foreach (Button g in invSlots)
        {
            textsToAdd.Add(g.GetComponentInChildren<Text>());
            // The first child of each slot button holds the item image, and the quantity is the
            // first Text found under the button.
            imagesToAdd.Add(g.transform.GetChild(0).GetComponent<Image>());
            i++;
        }

        invTexts = textsToAdd.ToArray();
        invImages = imagesToAdd.ToArray();

        // i counts the slot buttons, so the inventory has one entry per button.
        inventoryArray = new Item[i];

        /*
        * Clear old game data from inside game
        */
        foreach (Image a in invImages)
        {
            a.sprite = null;
        }
        foreach (Text a in invTexts)
        {
            a.text = string.Empty;
        }
        for (int slot = 1; slot < questLogs.Length; slot++)
        {
            questLogs[slot].text = string.Empty;
        }

        //get the button for how the button change when choose yes
        buttonTexts = optionsPanel.GetComponentsInChildren<Text>();

        //to check if the game is loading or not
        if (GameSaver.loading)
        {
            // Runs after the slots are cleared, so saved entries overwrite the empty defaults.
            LoadData();
        }

        //this will closer them from starting because they are already active when the gameplay
        talkingPanel.SetActive(false);
        optionsPanel.SetActive(false);

        questLogPanel.SetActive(false);
        inventoryPanel.SetActive(false);

    }

    /*===============================================
    * Update Function
    * What does the update do is always check if 
    * the player is activating the UI panels
    *===============================================
    */
    void Update()
    {

        //if the quest log button is being pressed in gameplay
        if (Input.GetButtonDown("QuestLog"))
        {
            //then display the panel
            DiplayPanel(questLogPanel);
        }

        //if the inventory button is being pressed in gameplay
        if (Input.GetButtonDown("Inventory"))
        {
            if (optionsPanel.activeInHierarchy || talkingPanel.activeInHierarchy) //if talking or need to choose yes no, cant let the player open panel
            {
                return;
            }

            if (inventoryPanel.activeInHierarchy)   //if the invPanel is still active, happen when the player wanna close it
            {
                inventoryPanel.SetActive(false); //close panel
            }
            else
            {
                player.StopMovement();          //stop the player when open the inventory  screen
                inventoryPanel.SetActive(true); //open panel
            }

        }
    }

    private void LoadData()
    {
        SaveData data = GameSaver.LoadData();

        //if the save data is not null
        if (data == null) { return; }

        // Load Quests
        for (int i = 1; i < questLogs.Length; i++)
        {
            // Save arrays share the UI indices. A save with fewer entries than there are slots
            // throws here.
            questLogs[i].text = data.questLogs[i];
        }
        // Copied into a new array, so its length now comes from the save rather than from
        // questLogs.
        activeQuest = new List<Quest>(data.activeQuest).ToArray();

        // Load Inventory
        for (int i = 0; i < invImages.Length; i++)
        {
            // A null saved image name marks an empty slot.
            if (data.invImages[i] == null)
            {
                invImages[i].sprite = null;
                invTexts[i].text = string.Empty;
            }
            else
            {
                // GetItemData returns null for a name not in itemDataBase, so every saved item
                // name must exist there.
                ItemData tempItem = GetItemData(data.invImages[i]);

                // Check if Healing Item
                if (tempItem.healFactor > 0)
                {
                    // Copied into locals declared inside the block, so each slot's delegate keeps
                    // its own heal amount and name, as in AddItem.
                    int healFactor = tempItem.healFactor;
                    string nameOfItem = tempItem.name;

                    invSlots[i].onClick.AddListener(delegate { UseHealingItem(healFactor, nameOfItem); });
                }
                
                invImages[i].sprite = tempItem.sprite;
                invTexts[i].text = data.invTexts[i];
            }
        }

        for (int i = 0; i < inventoryArray.Length; i++)
        {
            if (data.inventoryArrayNames[i] == null)
            {
                inventoryArray[i] = null;
            }
            else
            {
                // Rebuilt from the parallel name and quantity arrays.
                inventoryArray[i] = new Item(data.inventoryArrayNames[i], data.inventoryArrayQuantities[i]);
            }
        }

        // Replaces the static status list with the saved one.
        QuestManager.questStatusList = new List<QuestStatus>();
        QuestManager.questStatusList.AddRange(data.questStatusList);

        
        //when all the load is done, set back the value
        GameSaver.loading = false;
    }

    /*===============================================
     * StartConversation Function
     * When the player is close with an npc and get
     * a new quest and want to talk to NPCs
     * 
     * option is for default
     *===============================================
     */
    public void StartConversation(Villager inputVillager = null)
    {
        // A null villager opens the journal save dialog instead of a villager conversation.
        curVillager = inputVillager;
        curPage = 0;
        talkingPanel.SetActive(true);
        havingDialog = true;

        //is opening a journal
        if (curVillager)
        {
            nameText.text = curVillager.villagerName;
            curVillager.ChangeAnimation("Talk");

            // Accepted has no case here. Only NotStarted starts the information dialog.
            switch (curVillager.questStatus)
            {
                //this will play when the villager havent got the quest yet
                case QuestStatus.NotStarted:
                    StartCoroutine(RevealText(curVillager.quest.information.chatBoxes[curPage]));
                    totalPage = curVillager.quest.information.chatBoxes.Count;
                    break;

                //if got the quest already
                case QuestStatus.OnGoing:
                    //if the quest is an itemquest
                    if (curVillager.quest is ItemQuest)
                    {
                        //do casting to item quest
                        ItemQuest temp = (ItemQuest)curVillager.quest;

                        //if player got the items
                        foreach (Item a in inventoryArray)
                        {
                            if (a == null)
                            {
                                continue;
                            }

                            // AddItem stacks items by name, so at most one slot holds this item.
                            if (a.name == temp.itemObjective.name)
                            {
                                if (a.quantity >= temp.itemObjective.quantity)
                                {
                                    //progress has been complete so remove the item
                                    RemoveItem(a.name, temp.itemObjective.quantity);

                                    //callback for the quest
                                    //change the status as well as animation and text
                                    curVillager.ChangeStatus(QuestStatus.Completed);


                                    //set the value
                                    totalPage = curVillager.quest.completion.chatBoxes.Count;
                                    // curPage is 0 here because it was reset above.
                                    StartCoroutine(RevealText(curVillager.quest.completion.chatBoxes[curPage]));

                                    //end the operation of this
                                    return;
                                }
                            }
                        }


                    }

                    //change current dialog to 
                    StartCoroutine(RevealText(curVillager.quest.incompletion.chatBoxes[curPage]));

                    break;

                //if the npc wont give a quest, will have default "Hi" when proceed start conversation
                case QuestStatus.NoQuest:
                    // Villagers without a quest give only a single greeting.
                    StartCoroutine(RevealText(curVillager.defaultGreeting));
                    break;

                //if the quest is completed, and they reward the player back
                case QuestStatus.Completed:
                    totalPage = curVillager.quest.completion.chatBoxes.Count;
                    StartCoroutine(RevealText(curVillager.quest.completion.chatBoxes[curPage]));
                    break;

                default:
                    break;
            }


        }
        else //when opening a book
        {
            //if this is from a book
            bookAnim.SetTrigger("Open");

            // Journal mode asks whether to save.
            nameText.text = "Journal";
            StartCoroutine(RevealText(gameSaveQuestion));
        }
    }


    /*===============================================
     * EndConversation Function
     * like a Continueconversation function
     * when player pressed the "Interact" key during 
     * the conversation(talkingPanel is still active)
     *===============================================
     */
    public bool EndConversation(int option = 0)
    {
        // While text is still printing, a press does nothing and only reports whether the panel is
        // open.
        if (printing == false)
        {
            // Checking if it's a villager
            if (curVillager)
            {
                switch (curVillager.questStatus)
                {
                    //if the current Status of the quest it not start yet
                    case QuestStatus.NotStarted:
                    // ClickOption sets Accepted for Yes and then calls back in, so Accepted
                    // follows the same path as NotStarted.
                    case QuestStatus.Accepted:

                        // With 3 chat boxes, pages 0, 1 and 2 are shown, advancing while curPage <
                        // 2.
                        if (curPage < totalPage - 1)
                        {
                            // Clearing answer lets the options panel show on the last page.
                            answer = null;
                            curPage++;
                            StartCoroutine(RevealText(curVillager.quest.information.chatBoxes[curPage]));
                            return talkingPanel.activeInHierarchy;
                        }
                        else
                        {
                            // The options open once on the last page, only if the quest has
                            // answers and none has been chosen yet.
                            if ((curVillager.quest.information.answers.Count > 0) && (!optionsPanel.activeInHierarchy)
                            && (answer == null))
                            {
                                questLogPanel.SetActive(true);
                                optionsPanel.SetActive(true);

                                inventoryPanel.SetActive(false);

                                // Each button's answer
                                for (int i = 0; i < buttonTexts.Length; i++)
                                {
                                    // Button i shows answers[i], so answers needs at least as many
                                    // entries as buttonTexts.
                                    buttonTexts[i].text = curVillager.quest.information.answers[i].option;
                                }
                                return talkingPanel.activeInHierarchy;

                            }
                            else
                            {
                                // option is 1-based, so 1 picks answers[0]. A value of 0 means a
                                // plain Interact press.
                                if (option != 0 && optionsPanel.activeInHierarchy)
                                {
                                    //close the option panel, and print out the reply for that question
                                    optionsPanel.SetActive(false);

                                    StartCoroutine(RevealText(
                                        curVillager.quest.information.answers[option - 1].reply));
                                    return talkingPanel.activeInHierarchy;

                                }
                                else
                                {

                                    //if player press yesor no then we update the status and change the animation using callback
                                    if (curVillager.questStatus == QuestStatus.Accepted)
                                    {
                                        curVillager.ChangeStatus(QuestStatus.OnGoing);
                                        curVillager.ChangeAnimation("Idle");
                                    }
                                    else
                                    {
                                        curVillager.ChangeAnimation("Wave");
                                    }
                                    //end of this conversation now
                                    questLogPanel.SetActive(false);
                                    talkingPanel.SetActive(false);

                                    havingDialog = false;
                                }
                            }

                        }

                        break;

                    //if it is ongoing, go back to the original animation
                    case QuestStatus.OnGoing:
                        curVillager.ChangeAnimation("Idle");

                        questLogPanel.SetActive(false);
                        talkingPanel.SetActive(false);
                        havingDialog = false;
                        break;

                    //if player already complete the quest
                    case QuestStatus.Completed:

                        if (curPage < totalPage - 1)
                        {
                            curPage++;
                            StartCoroutine(RevealText(curVillager.quest.completion.chatBoxes[curPage]));
                        }
                        else
                        {
                            //give reward to player
                            AddItem(curVillager.quest.completion.reward.item,
                            int.Parse(curVillager.quest.completion.reward.quantity));


                            // The log slot is freed before the status change.
                            RemoveQuestLog(curVillager.quest);


                            //return to Original animation
                            curVillager.ChangeAnimation("Idle");
                            talkingPanel.SetActive(false);
                            havingDialog = false;

                            //Toggle callback for quest completion
                            curVillager.ChangeStatus(QuestStatus.NoQuest);
                        }


                        break;

                    //meaning the NPC wont give a quest
                    case QuestStatus.NoQuest:
                        //return to Original animation
                        curVillager.ChangeAnimation("Idle");
                        talkingPanel.SetActive(false);
                        havingDialog = false;
                        break;
                }

            }
            else //open a book for saving data
            {

                //if it is still true, it means player havent save yet
                if (!optionsPanel.activeInHierarchy && doneSaving == false)
                {
                    //display save game
                    optionsPanel.SetActive(true);

                    inventoryPanel.SetActive(false);

                    //replace the text
                    buttonTexts[0].text = "Yes";
                    buttonTexts[1].text = "No";

                    return talkingPanel.activeInHierarchy;
                }
                else
                {
                    // Option 1 is Yes.
                    if (option != 0)
                    {
                        //close the option panel
                        optionsPanel.SetActive(false);

                        //print out the reply 
                        if (option == 1)
                        {

                            //save the data
                            GameSaver.Save(this);
                            AudioManager.audioPlay.PlaySound(AudioManager.sounds.playerSave);

                            StartCoroutine(RevealText(gameSavedText));

                            bookAnim.SetTrigger("Write");
                        }
                        else
                        {

                            StartCoroutine(RevealText(gameNotSavedText));
                            bookAnim.SetTrigger("Close");
                        }

                        // Set in both branches, so the next Interact closes the journal.
                        doneSaving = true;

                    }
                    else
                    {

                        ///if player done then close the panel
                        if (doneSaving)
                        {
                            talkingPanel.SetActive(false);
                            // Reset so the next journal visit asks again.
                            doneSaving = false;
                            havingDialog = false;
                        }
                    }
                }

            }
        }


        //check if the panel is still on, to know if the player still talking with the NPC
        return talkingPanel.activeInHierarchy;

    }

    /*===============================================
     * ClickOption function
     * used for if the player actually got an panel UI
     * button for y/n
     *===============================================
     */
    public void ClickOption(int option)
    {
        //CallBack For Every Time the player click Yes option
        if (option == 1 && curVillager)
        {
            //change the status of the quest
            curVillager.ChangeStatus(QuestStatus.Accepted);
            // Yes on a villager accepts the quest and logs it before the reply is printed. In
            // journal mode only the answer is recorded.
            AddToQuestLog(curVillager.quest);
        }

        //after the long function, we can really full filled the answer
        answer = option.ToString();
        //hand over back to the EndConversation function to continue
        EndConversation(option);

    }

    /*===============================================
     * RevealText function
     * Using an Instantiate anime to The panel talking
     * Text
     * Since it cant be called directly, will attach in
     * the endconvo aka startcorune instead
     *===============================================
     */
    IEnumerator RevealText(string dialog)
    {
        //to clear the text everytime the printoutfunction happen
        talkingText.text = string.Empty;
        // Blocks EndConversation until the text is complete or skipped.
        printing = true;

        //for looping it, until this criteria satisfy, the looping will not stop
        for (int charPos = 0; charPos < dialog.Length; charPos++)
        {
            //charposstart from 0 from the dialog, this function will happen every time
            yield return new WaitForSeconds(textSpeed);

            //check if hit button, for skipping the conversation
            if (Input.GetButtonDown("Interact"))
            {
                //print out all the words immediately, and break out of this function
                for (int i = charPos; i < dialog.Length; i++)
                {
                    // On Interact, the rest is appended from charPos, which had not been added
                    // yet.
                    talkingText.text += dialog[i];
                }

                printing = false;
                yield break;
            }

            //if hit nothing, then before the function come end, it will add one alphbet to talkingPanel
            talkingText.text += dialog[charPos];
        }

        //if the dialog is done
        printing = false;
    }



    /*===============================================
     * UpdateQuestLog function
     * When the player collect items, then should be
     * update in the quest log
     *===============================================
     */
    public void UpdateQuestLog(string questObj)
    {
        //check hwo many quest player get, and loop them to find which quests that is related to this quest objective

        for (int i = 0; i < activeQuest.Length; i++)
        {

            //to prevent empty slot 
            if (activeQuest[i] == null)
            {
                continue;
            }

            //if this is an item quest
            if (activeQuest[i] is ItemQuest)
            {
                // questObj is an item name when called from AddItem and a scene name when called
                // from TransportBehaviour. Quests whose objective differs are skipped.
                ItemQuest temp = (ItemQuest)activeQuest[i]; //cast the element to item quest

                //loop until find the right item of the right itemobjective
                if (temp.itemObjective.name != questObj)
                {
                    continue;
                }

                // Shows the current held count, for example "Collected : 2 / 5".
                questLogs[i + 1].text = temp.name + "\n" + temp.itemObjective.name + " Collected : "
                 + CountItems(temp.itemObjective.name) + " / " + temp.itemObjective.quantity;
            }
            //if it is a location quest
            else if (activeQuest[i] is LocationQuest)
            {
                LocationQuest temp = (LocationQuest)activeQuest[i];

                if (temp.locationObjective != questObj)
                {
                    continue;
                }

                questLogs[i + 1].text = temp.name + "\n" + temp.locationObjective + " Visited";
                // The quest id is parsed as an index into the static status list, so ids must be
                // numeric and in range. Villager.Start reads the status back from this list.
                QuestManager.questStatusList[int.Parse(activeQuest[i].id)] = QuestStatus.Completed;
            }

        }
    }

    /*===============================================
     * RemoveQuestLog function
     * Remove the quest from the activeQuestArray
     * which mean the player is no longer hold that quest
     *===============================================
     */

    public void RemoveQuestLog(Quest questToRemove)
    {
        for (int i = 0; i < activeQuest.Length; i++)
        {
            //if in the Questarray index(i) is empty or name is not same you looping, just go for next element
            if (activeQuest[i] == null || activeQuest[i].name != questToRemove.name)
            {
                // Matched by name, so every slot holding a quest with that name is cleared.
                continue;
            }

            //if found the match image, remove it from list
            activeQuest[i] = null;
            questLogs[i + 1].text = string.Empty;
        }

    }


    /*===============================================
     * DisplayPanel function
     * button for Quest Log and Inventory key
     * 
     *===============================================
     */
    public void DiplayPanel(GameObject panelToDisplay)
    {
        //if the display panel is now off by default, then turn it on when function getting called
        if (!panelToDisplay.activeInHierarchy)
        {
            // Toggles the panel. The quest log key skips the talking checks used for the
            // inventory.
            panelToDisplay.SetActive(true);
        }

        //if it is on, then the function is closing it
        else
        {
            panelToDisplay.SetActive(false);
        }
    }



    //ITEM AND QUEST LOG CHECKING PART

    /*===============================================
     * AddToQuestLog function
     * How the img and text update and how the setup 
     * of it to work
     *===============================================
     */
    public void AddToQuestLog(Quest questToAdd)
    {
        //will print this later
        string questLogObject = string.Empty;

        //cast the qery into item
        if (questToAdd is ItemQuest)
        {
            // Counts items already held, so the quest can start partly done.
            ItemQuest temp = (ItemQuest)questToAdd;
            questLogObject = temp.name + "\n" + temp.itemObjective.name + " Collected : "
                 + CountItems(temp.itemObjective.name) + " / " + temp.itemObjective.quantity;

        }
        //cast questtoadd variable into locationquest
        else if (questToAdd is LocationQuest)
        {
            LocationQuest temp = (LocationQuest)questToAdd;
            questLogObject = temp.name + "\n" + temp.locationObjective + " Not visited";
        }
        //loop all the element inside the questLogs to add the element
        for (int i = 1; i < questLogs.Length; i++)
        {
            // The first empty text is the free slot, stored at activeQuest[i - 1]. If all slots
            // are full, the quest is not logged.
            if (questLogs[i].text == string.Empty)
            {
                activeQuest[i - 1] = questToAdd;
                questLogs[i].text = questLogObject;
                break;
            }
        }

    }

    /*===============================================
     * AddItem function
     * How the item get added into the inventory when 
     * the player collect the item
     *===============================================
     */
    public void AddItem(string itemToAdd, int amtToAdd = 1)
    {
        bool addedItem = false;

        //if got similiar item like the one been collected, just incremennt the value
        for (int i = 0; i < inventoryArray.Length; i++)
        {
            // Stacks onto the existing slot and keeps its text in step.
            if (inventoryArray[i] != null && inventoryArray[i].name == itemToAdd)
            {
                inventoryArray[i].quantity += amtToAdd;
                invTexts[i].text = inventoryArray[i].quantity.ToString();
                addedItem = true;
                break;
            }
        }

        //if havent find the similar item exist, then add a new slot
        if (!addedItem)
        {
            for (int i = 0; i < inventoryArray.Length; i++)
            {
                // An entry with a null name also counts as free.
                if (inventoryArray[i] == null || inventoryArray[i].name == null)
                {
                    //load data from database to here for new data or saved game
                    ItemData tempItem = GetItemData(itemToAdd);
                    invImages[i].sprite = tempItem.sprite;  //set the img
                    //set function for click

                    if (tempItem.healFactor > 0)
                    {
                        int healFactor = tempItem.healFactor;
                        string nameOfItem = tempItem.name;

                        invSlots[i].onClick.AddListener(delegate { UseHealingItem(healFactor, nameOfItem); });
                    }

                    // When no slot is free, nothing is stored, but the quest log below still
                    // updates.
                    inventoryArray[i] = new Item(itemToAdd, amtToAdd);

                    invTexts[i].text = amtToAdd.ToString();

                    break;
                }
            }
        }

        //in case it is an itemquest, need to update it in the queslog
        UpdateQuestLog(itemToAdd);
    }


    /*===============================================
     * RemoveItem function
     * How the item is being removed from the inv
     * when the quest is complete
     *===============================================
     */
    public void RemoveItem(string itemToRemove, int amtToRemove = 1)
    {
        for (int i = 0; i < inventoryArray.Length; i++)
        {
            if (inventoryArray[i] != null && inventoryArray[i].name == itemToRemove)
            {
                // Removing more than is held empties the slot through the check below.
                inventoryArray[i].quantity -= amtToRemove;
                invTexts[i].text = inventoryArray[i].quantity.ToString();

                //check if empty then remove the item
                if (inventoryArray[i].quantity <= 0)
                {
                    inventoryArray[i] = null;       //clean the value inside the array so if its null, can add new item

                    invImages[i].sprite = null;
                    invTexts[i].text = string.Empty;

                    //remove any function inside it for healing items
                    invSlots[i].onClick.RemoveAllListeners();
                }
                // Only the first matching slot is changed.
                break;
            }
        }

    }


    /*===============================================
     * CountItem function
     * Check how many types of the item the player
     * currently have
     *===============================================
     */
    public int CountItems(string itemToCount)
    {
        foreach (Item item in inventoryArray)
        {
            if (item != null && item.name == itemToCount)
            {
                return item.quantity;
            }
        }
        // Returns 0 when the item isn't held.
        return 0;
    }

    /*===============================================
     * GetItemData function
     * safe in method for the gameSave, so wgen the item 
     * exist it got the sprite
     *===============================================
     */
    public ItemData GetItemData(string itemName)
    {
        for (int i = 0; i < itemDataBase.Length; i++)
        {
            if (itemName == itemDataBase[i].name)
            {
                return itemDataBase[i];
            }
        }

        // Returns null when the name is unknown. Callers use the result directly.
        return null;
    }


    /*===============================================
     * UseHealingItem function
     * Work when the item have the button attached,
     * it is activated when the player click it
     *===============================================
     */
    public void UseHealingItem(int health, string itemName)
    {
        // The item is removed before healing, one per click.
        RemoveItem(itemName, 1);
        player.HealPlayer(health);
    }

}
