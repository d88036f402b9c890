using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

using System.Runtime.Serialization; //for the serialization
using System.IO; //to read & write the save file

//this class is to store which data to save
[Serializable]
public class SaveData
{
    //UImanager variables
    public string[] questLogs;
    public Quest[] activeQuest;
    public string[] invImages;
    public string[] invTexts;
    public string[] inventoryArrayNames;

    public int[] inventoryArrayQuantities;

    public List<QuestStatus> questStatusList;


    public SaveData(UImanager um)
    {
        #region UIManger data
        //quest stuff
        List<string> questName = new List<string>();

        //the for each is to iterate through objects & name the data following its number order
        foreach (Text quests in um.questLogs)
        {
            questName.Add(quests.text);
        }

        //saves all the quest texts into an list
        questLogs = questName.ToArray();

        //create a backup for the currently active quest
        activeQuest = new Quest[um.activeQuest.Length];
        um.activeQuest.CopyTo(activeQuest, 0);


        //inventory slots images & text
        List<string> invImageNames = new List<string>();
        foreach (Image items in um.invImages)
        {
            if(items.sprite != null)
            {
                invImageNames.Add(items.sprite.name);
            }
            else
            {
                // Null keeps the slot so image names stay aligned by index with invTexts and the
                // inventory arrays.
                invImageNames.Add(null);
            }
            
        }
        //saves all the string of images into an list
        invImages = invImageNames.ToArray();

        //saves all the string of text into an list
        List<string> invTextNames = new List<string>();

        //the for each is to iterate through objects & name the data following its number order
        foreach (Text txt in um.invTexts)
        {
            invTextNames.Add(txt.text);
        }
        invTexts = invTextNames.ToArray();

        //saving the array
        inventoryArrayNames = new string[um.inventoryArray.Length];
        inventoryArrayQuantities = new int[um.inventoryArray.Length];

        //iterates through its length
        for (int i = 0; i < um.inventoryArray.Length; i++)
        {
            //if that item doesn't exists, bypass the code
            if (um.inventoryArray[i] == null)
            {
                // Empty slots stay null in names and 0 in quantities, keeping indices matching the
                // inventory.
                continue;
            }

            //else saves the name & index to a string array
            inventoryArrayNames[i] = um.inventoryArray[i].name;
            inventoryArrayQuantities[i] = um.inventoryArray[i].quantity;
        }
        #endregion

        #region Quest Manager data
        //creates a new list where quest status list will be obtained
        this.questStatusList = new List<QuestStatus>();

        //obtains everything in the original structure list
        this.questStatusList.AddRange(QuestManager.questStatusList);
        #endregion
    }
}

//this script is used to save all of the stuff into a file
public static class GameSaver
{
    //is used to determine whether should the game be loading right after the scene has loaded
    public static bool loading = false;

    //to eventually save it to a file
    public static void Save(UImanager dataToSave)
    {
        DataContractSerializer serializer = new DataContractSerializer(typeof(SaveData));
        // FileMode.Create truncates any existing save; the file is not closed if WriteObject
        // throws.
        FileStream file = new FileStream(Application.persistentDataPath + "/Data.sav", FileMode.Create);

        SaveData data = new SaveData(dataToSave);

        serializer.WriteObject(file, data);
        file.Close();
    }

    //to load data from file before parsing its data
    public static SaveData LoadData()
    {
        // Returns null both with no save file and with a corrupt one, so callers treat both as no
        // save.
        if (File.Exists(Application.persistentDataPath + "/Data.sav"))
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(SaveData));
            FileStream file = new FileStream(Application.persistentDataPath + "/Data.sav", FileMode.Open);

            SaveData data;
            try
            {
                data = serializer.ReadObject(file) as SaveData;
            }
            catch (SerializationException)
            {
                //an unreadable save file is treated as no save
                data = null;
            }
            catch (System.Xml.XmlException)
            {
                data = null;
            }
            file.Close();

            return data;
        }
        else
        {
            return null;
        }
    }
}
