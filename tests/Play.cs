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

    // The village of a new game, a moment after New Game is clicked.
    public static Play NewGame()
    {
        return new Play().Do("click NewGame; wait 0.5");
    }

    // The dungeon, reached by the village's teleport tile, once the fade has cleared.
    public static Play Dungeon()
    {
        return NewGame().Do("axis Vertical -1; wait 3; axis Vertical 0; wait 2");
    }

    // A button pressed for one frame.
    public static string Tap(string button)
    {
        return "press " + button + "; wait 0.02; release " + button + "; ";
    }

    public static GameObject Place(string name, float x, float y)
    {
        GameObject go = GameObject.Find(name);
        go.transform.position = new Vector3(x, y, 0f);
        return go;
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
