/*
 * Holds the progress record in the static savedGame and moves it to and from an XML file under
 * Application.persistentDataPath. Load replaces savedGame only when the file exists and parses;
 * otherwise the constructor defaults stay. ResetSave restores those defaults and wipes
 * PlayerPrefs. It then writes back the two skin-progress keys that SkinsManager reads at start.
 */
using System;
using UnityEngine;

using System.IO;
using System.Xml;
using System.Xml.Serialization;

public static class SaveLoad
{

    public static GameState savedGame = new GameState();
    public static void Save()
    {
        XmlSerializer serializer = new XmlSerializer(typeof(GameState));
        // File.Create overwrites any earlier save.
        FileStream file = File.Create(Application.persistentDataPath + "/savedGames99991.gd");
        serializer.Serialize(file, SaveLoad.savedGame); //serialize savedGame
        file.Close();
        Debug.Log("Game saved");
    }
    public static void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/savedGames99991.gd"))
        {
            XmlSerializer serializer = new XmlSerializer(typeof(GameState));
            XmlReaderSettings settings = new XmlReaderSettings();
            // With DTDs prohibited, a file that contains one fails with XmlException, which is
            // handled below like any other unreadable file.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;

            FileStream file = File.Open(Application.persistentDataPath + "/savedGames99991.gd", FileMode.Open);
            try
            {
                using (XmlReader reader = XmlReader.Create(file, settings))
                {
                    // Deserialize reports bad content as InvalidOperationException, and a null
                    // result leaves the current state in place.
                    GameState loaded = serializer.Deserialize(reader) as GameState;
                    if (loaded != null)
                    {
                        savedGame = loaded;
                    }
                }
            }
            catch (InvalidOperationException)
            {
                Debug.LogWarning("Saved game could not be read");
            }
            catch (XmlException)
            {
                Debug.LogWarning("Saved game could not be read");
            }
            // By default the reader does not close the stream it was given, so the file is closed
            // here.
            file.Close();

        }
    }

    public static void ResetSave()
    {
        savedGame = new GameState();
        // DeleteAll clears every PlayerPrefs key the game has stored, not only the two skin keys
        // set next.
        PlayerPrefs.DeleteAll();
        // -1 and 2 match the starting values SkinsManager seeds when these keys are missing.
        PlayerPrefs.SetInt("lastSkinNum", -1);
        PlayerPrefs.SetInt("pinatasBeforeNextSkin", 2);
        Debug.Log("Saves reseted");
    }

}

/// <summary>
/// Written and read by XmlSerializer, which needs the public parameterless constructor and uses
/// public fields. Fields missing from a saved file keep the constructor's values.
/// </summary>
[System.Serializable]
public class GameState
{
    public int collected;

    public int lastScore;
    public int bestScore;
    public int playCount;

    public int giftsRecieved;

    public bool soundOn;
    public bool vibroOn;


    public int isNoAds;

    public bool isTutorialOn;

    public int level;
    public int scoreForLeveling;
    public int paddlesLevel;
    public int ballsLevel;
    public int scorePerHitLevel;
    public int reactionLevel;
    public int speedLevel;
    public int offlineLevel;

    
    public int current_PaddleLvlForAdd;
    public int current_BallLvlForAdd;
    public int current_ScorePerHitLvlForAdd;

    public int next_PaddleLvlForAdd;
    public int next_BallLvlForAdd;
    public int next_ScorePerHitLvlForAdd;


    public System.DateTime lastOfflineIncomeDateTime;
    public System.DateTime firstLaunchDateTime;


    public int amount_Paddles;
    public int amount_Balls;
    public int amount_ScorePerHit;

    public int bonusCount;


    public GameState()
    {
        collected = 0;

        lastScore = 0;
        playCount = 0;
        bestScore = 0;

        giftsRecieved = 0;

        soundOn = true;
        vibroOn = true;

        isNoAds = 0;

        isTutorialOn = true;

        level = 0;
        scoreForLeveling = 0;
        paddlesLevel = 1;
        ballsLevel = 1;
        scorePerHitLevel = 1;
        reactionLevel = 0;
        speedLevel = 0;
        offlineLevel = 1;

        
        // Each next_ value starts one above its current_ counterpart.
        current_PaddleLvlForAdd = 1;
        current_BallLvlForAdd = 1;
        current_ScorePerHitLvlForAdd = 1;

        next_PaddleLvlForAdd = 2;
        next_BallLvlForAdd = 2;
        next_ScorePerHitLvlForAdd = 2;
        

        // Both timestamps start at local time when the object is built, so a new state records the
        // moment it was created.
        lastOfflineIncomeDateTime = System.DateTime.Now;
        firstLaunchDateTime = System.DateTime.Now;

        amount_Paddles = 1;
        amount_Balls = 1;
        amount_ScorePerHit = 1;

        bonusCount = 0;

    }
}
