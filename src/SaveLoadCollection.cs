/*
 * Follows the same save pattern as SaveLoad for collection data, but writes JSON with JsonUtility
 * to its own file. A failed or null parse keeps the current state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using System.IO;

public static class SaveLoadCollection
{

    public static GameStateCollection savedGame = new GameStateCollection();
    public static void Save()
    {
        File.WriteAllText(Application.persistentDataPath + "/savedGameCollection0.gd", JsonUtility.ToJson(SaveLoadCollection.savedGame)); //serialize savedGame
        Debug.Log("Game saved");
    }
    public static void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/savedGameCollection0.gd"))
        {
            string json = File.ReadAllText(Application.persistentDataPath + "/savedGameCollection0.gd");
            try
            {
                // JsonUtility.FromJson throws ArgumentException on malformed JSON, which is caught
                // below.
                GameStateCollection loaded = JsonUtility.FromJson<GameStateCollection>(json);
                if (loaded != null)
                {
                    savedGame = loaded;
                }
            }
            catch (ArgumentException)
            {
                Debug.LogWarning("Saved collection could not be read");
            }

        }
    }

    public static void ResetSave()
    {
        savedGame = new GameStateCollection();
        Debug.Log("Saves collection reseted");
    }

}

[System.Serializable]
public class GameStateCollection
{
    public int diamondsCount;

    public List<int> collectableCounts = new List<int>();
    public List<int> bgStatuses = new List<int>();

    /// <summary>
    /// Starts with 100 slots in each list. Every collectable count is 0, the first background
    /// status is 2 and the other 99 are 0.
    /// </summary>
    public GameStateCollection()
    {
        diamondsCount = 0;
        for (int i = 0; i < 100; ++i)
        {
            collectableCounts.Add(0);
        }
        bgStatuses.Add(2);
        for (int i = 1; i < 100; ++i)
        {
            bgStatuses.Add(0);
        }
    }
}
