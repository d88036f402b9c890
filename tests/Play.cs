// Starts the game as the start program does, plays commands, and keeps what the engine printed.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play
{
    readonly StringWriter output = new StringWriter();
    public readonly string dataPath;

    // A fresh engine and a fresh game; a data folder given again is a new start on the same machine.
    public Play(string dataPath = null)
    {
        this.dataPath = dataPath ?? Directory.CreateTempSubdirectory("rpg").FullName;
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", this.dataPath);
        UImanager.havingDialog = false;
        GameSaver.loading = false;
        QuestManager.questStatusList = new List<QuestStatus>(new QuestStatus[QuestManager.qc.quests.Count]);
        Host.Output = output;
        Commands.Start();
    }

    public Play Do(string commands)
    {
        foreach (string line in commands.Split('\n', ';'))
        {
            Commands.Run(line);
        }
        return this;
    }

    // What was printed since the last call.
    public string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    public static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
