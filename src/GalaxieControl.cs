using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Written with BinaryFormatter and read back through GalaxieDataBinder by full type name. Renaming
/// the class or its fields breaks reading existing save files.
/// </summary>
[Serializable]
class GalaxieData
{
    // Save and Load Exclusive Class (Convenience of writing to Binary)
    public bool notFirstRun;
    // Bool with stance of Shooting Type
    public bool shootingUI;

    // Bool with stance of Song activation
    public bool music;

    // Character Stats
    public float[] characterStats;

    // Current Level of the User
    public int level;

    // Total Money value
    public int money;

    // Nb of Version
    public int currentVersion;

    // Scores of each level
    public float[] scores;

    // Medals of each level
    public int[] medals;

    // Total Statistics
    public float[] statistics;
}

// Only lets the save data type be read back from a save file
sealed class GalaxieDataBinder : SerializationBinder
{
    /// <summary>
    /// The assembly name is ignored; only the type name has to match.
    /// </summary>
    public override Type BindToType(string assemblyName, string typeName)
    {
        if (typeName == typeof(GalaxieData).FullName)
        {
            return typeof(GalaxieData);
        }
        // This exception leaves Deserialize and reaches the Load, MiniLoad and LoadVersion
        // callers.
        throw new SerializationException("Unexpected type in save file: " + typeName);
    }
}

public class GalaxieControl : MonoBehaviour
{
    public static GalaxieControl galaxieControl;

    // Initial Player Stats
    // Total Levels
    private const int totalLevels = 21;
    // Lifes, Fire_Rate, Shoot Speed, Character Speed, Range, Money/Level, Lifesteal, bombs
    private const int totalCharacterStats = 8;
    // Timer, EnemiesDefeated, BulletFired, DamageDeal, BombsUsed, LifeStealed, DamageTaken, DamageAvoided, LifeGained
    private const int totalStatistics = 9;
    /// <summary>
    /// Order follows the stat list above: 3 lives, fire rate 1, shot speed 1, speed 2, range 0,
    /// money/level 1, lifesteal 0, 5 bombs.
    /// </summary>
    private float[] initialStats = { 3, 1, 1, 2, 0, 1, 0, 5 };

    // Changing variables
    // Changing Timer
    private float time;
    // Current Level Loaded
    private int currentLevel;
    // Bool with stance if not first time playing
    private bool notFirstRun;
    // Bool with stance of Shooting Type
    private bool shootingUI;
    // Bool with stance of Song activation
    private bool music;
    // Songs
    public AudioClip[] musics;

    // Current Level of the User
    private int level;
    // Total Money value
    private int money;
    // Character Stats
    private float[] characterStats = new float[totalCharacterStats];
    // Scores of each level
    private float[] scores = new float[totalLevels];
    // Medals of each level
    private int[] medals = new int[totalLevels];
    // Total Statistics
    private float[] statistics = new float[totalStatistics];

    // Current save file
    private int currentSaveFile;
    // Current version number
    private int currentVersion;

    // Time to Master
    private float[] timeMaster = { 5.53f, 9.31f, 12.80f, 19.38f, 36.68f, 27.76f, 13.97f, 40.56f, 49.81f, 49.77f, 6.45f, 46.17f, 66.67f, 49.89f, 80.76f, 74.69f, 123.09f, 73.69f, 106.95f, 149.79f, 60.76f };
    // Time to Gold
    private float[] timeGold = { 6.33f, 10.65f, 14.65f, 22.17f, 41.98f, 31.76f, 39.86f, 46.41f, 56.99f, 56.95f, 13.78f, 52.83f, 76.29f, 57.09f, 92.41f, 85.47f, 140.85f, 84.32f, 122.38f, 171.40f, 69.53f };
    // Time to Silver
    private float[] timeSilver = { 8.25f, 23.67f, 26.07f, 40.47f, 63.45f, 48.06f, 66.06f, 63.60f, 75.84f, 75.72f, 42.12f, 78.03f, 93.54f, 98.07f, 129.81f, 111.48f, 183.72f, 114.03f, 159.63f, 223.56f, 90.69f };
    // Time to Bronze
    private float[] timeBronze = { 13.75f, 39.45f, 43.45f, 67.45f, 105.75f, 80.10f, 142.15f, 106.00f, 126.40f, 126.20f, 206.95f, 130.05f, 155.90f, 175.80f, 216.35f, 185.80f, 306.20f, 190.05f, 266.05f, 372.60f, 151.15f };

    // Nb of Version
    public int version;

    // Frames by second for the device
    public int fps;

    // Makes sure in the first awake that the game object is passed on when new scene is called
    private void Awake(){
        // Keeps a single instance across scenes; any later copy is destroyed.
        if(galaxieControl == null)
        {
            DontDestroyOnLoad(gameObject);
            galaxieControl = this;
        } else if(galaxieControl != this)
        {
            Destroy(gameObject);
        }
        // Checks save files 1 to 3. LoadVersion reads only the version; a full Load runs only when
        // the version differs. currentSaveFile is left on the last file migrated.
        for (int i = 1; i < 4; i++)
        {
            if (fileExists(i))
            {
                LoadVersion(i);
            } else continue;
            if (currentVersion != version)
            {
                currentSaveFile = i;
                Load();
                // Applies every step in order. A save at 35 with version 37 runs
                // UpdateVersion(36), a no-op, then UpdateVersion(37).
                for (int nextVersion = currentVersion + 1; nextVersion <= version; nextVersion++)
                    UpdateVersion(nextVersion);
                currentVersion = version;
                Save();
            }
        }
    }

    private void Start()
    {
        // Stops the device screen from dimming during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;   
    }

    private void Update()
    {
        // Set every frame so a change to fps takes effect at once.
        Application.targetFrameRate = fps;
    }

    // Function that Updates the version
    private void UpdateVersion(int nextVersion) {
        switch (nextVersion)
        {
            case 37:
                {
                    // if next version is 37 add one more spot to the statistics
                    float[] temp = new float[totalStatistics];
                    // Grows statistics to totalStatistics entries and keeps the old values. CopyTo
                    // throws if the old array is longer than the new one.
                    statistics.CopyTo(temp, 0);
                    statistics = temp;
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    // Function that changes the song being played in the current scene
    public void ChangeMusic(int music)
    {
        GetComponent<AudioSource>().Stop();

        // -1 means stop the music without starting another clip.
        if(music != -1)
        {
            GetComponent<AudioSource>().clip = musics[music];
            GetComponent<AudioSource>().Play();
        }   
    }

    // Function to save the Galaxie Data
    public void Save()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create overwrites any existing file for this slot.
        FileStream file = File.Create(Application.persistentDataPath
        + "/galaxieData" + currentSaveFile + ".dat");

        GalaxieData data = new GalaxieData();
        data.notFirstRun = notFirstRun;
        data.shootingUI = shootingUI;
        data.music = music;
        data.characterStats = characterStats;
        data.level = level;
        data.money = money;
        data.currentVersion = currentVersion;
        data.scores = scores;
        data.medals = medals;
        data.statistics = statistics;
        bf.Serialize(file, data);
        file.Close();
    }

    // Creator for new Save file
    public void Create(){
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath
        + "/galaxieData" + currentSaveFile + ".dat");

        GalaxieData data = new GalaxieData();
        // No need for the notFirstRun because he's doesnt have a save file to load
        data.shootingUI = false;
        data.music = true;
        // Only the file gets these values. The live characterStats stays unchanged until Load.
        data.characterStats = initialStats;
        data.level = 0;
        data.money = 0;
        data.currentVersion = version;

        for (int i = 0; i < totalLevels; i++)
        {
            // Infinity marks a level with no time yet, so any finished time is lower. The live
            // arrays are reset along with the file.
            scores[i] = Mathf.Infinity;
            medals[i] = 0;
        }
        for (int i = 0; i < totalStatistics; i++)
        {
            statistics[i] = 0;
        }

        data.scores = scores;
        data.medals = medals;
        data.statistics = statistics;
        bf.Serialize(file, data);
        file.Close();
    }

    // Function to load the Galaxie Data
    public void Load()
    {
        // A missing file leaves all current state unchanged.
        if (File.Exists(Application.persistentDataPath
        + "/galaxieData" + currentSaveFile + ".dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new GalaxieDataBinder();
            FileStream file = File.Open(Application.persistentDataPath
            + "/galaxieData" + currentSaveFile + ".dat", FileMode.Open);
            GalaxieData data = (GalaxieData)bf.Deserialize(file);
            file.Close();

            notFirstRun = data.notFirstRun;
            shootingUI = data.shootingUI;
            music = data.music;
            characterStats = data.characterStats;
            level = data.level;
            money = data.money;
            currentVersion = data.currentVersion;
            scores = data.scores;
            medals = data.medals;
            statistics = data.statistics;
    
            GetComponent<AudioSource>().clip = musics[0];
            // With music off the clip still plays, only at volume 0.
            GetComponent<AudioSource>().volume = music ? 1 : 0;
            GetComponent<AudioSource>().Play();
        }
    }

    // Mini Load for Menus (level, medals)
    public void MiniLoad(int fileNumber)
    {
        if (File.Exists(Application.persistentDataPath
        + "/galaxieData" + fileNumber + ".dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new GalaxieDataBinder();
            FileStream file = File.Open(Application.persistentDataPath
            + "/galaxieData" + fileNumber + ".dat", FileMode.Open);
            GalaxieData data = (GalaxieData)bf.Deserialize(file);
            file.Close();

            // Only level and medals are replaced; every other field keeps what was loaded before.
            level = data.level;
            medals = data.medals;
        }
    }

    // Mini Load just to check the version
    public void LoadVersion(int fileNumber)
    {
        if (File.Exists(Application.persistentDataPath
        + "/galaxieData" + fileNumber + ".dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new GalaxieDataBinder();
            FileStream file = File.Open(Application.persistentDataPath
            + "/galaxieData" + fileNumber + ".dat", FileMode.Open);
            GalaxieData data = (GalaxieData)bf.Deserialize(file);
            file.Close();

            currentVersion = data.currentVersion;
        }
    }

    // Checks if the file exists of a number from 1 - 3
    public bool fileExists(int fileNumber){
        return File.Exists(Application.persistentDataPath
        + "/galaxieData" + fileNumber + ".dat");
    }

    // Erasing Saved data
    public void Reset(){
        // Deletes only the file; values in memory remain until changed.
        File.Delete(Application.persistentDataPath + "/galaxieData" + currentSaveFile + ".dat");
    }

    public int getTotalLevels()
    {
        return totalLevels;
    }

    public float getInitialStatsMember(int i)
    {
        return initialStats[i];
    }

    public int getTotalCharacterStats()
    {
        return totalCharacterStats;
    }

    public int getTotalStatistics()
    {
        return totalStatistics;
    }
    public float[] getTimeMedal(string medal)
    {
        return getVariableMedal(medal);
    }

    public float getTimeMedal(string medal, int member, string unit)
    {
        switch (unit)
        {
            case "seconds":
                // An unknown medal name returns null, so indexing it throws.
                return getVariableMedal(medal)[member];
            // "secondsMod" is the remainder after whole minutes and "minutes" is not floored.
            // 123.09 gives 3.09 and 2.0515.
            case "secondsMod":
                return getVariableMedal(medal)[member] % 60;
            case "minutes":
                return getVariableMedal(medal)[member] / 60;
            default:
                Debug.LogError("Wrong string name");
                return 0;
        }
    }

    public float[] getCharacterStats()
    {
        // Returns the live array; writes to it change what Save stores.
        return characterStats;
    }

    public float getCharacterStats(int member) {
        return characterStats[member];
    }

    public int getLevel()
    {
        return level;
    }

    public int getMoney(){
        return money;
    }

    public float getTime()
    {
        return time;
    }

    public int getMedals(int member){
        return medals[member];
    }

    public float getScores(int member){
        return scores[member];
    }
    public float getScores(int member, int unitsDivisor){
        // Divides as float, and an Infinity score stays Infinity.
        return scores[member] / unitsDivisor;
    }

    public int getCurrentLevel()
    {
        return currentLevel;
    }

    public bool getShootingUI()
    {
        return shootingUI;
    }

    public bool getMusic()
    {
        return music;
    }

    public float getStatisticsMember(int member)
    {
        return statistics[member];
    }

    private float[] getVariableMedal(string medal)
    {
        switch (medal)
        {
            case "bronze":
                return timeBronze;
            case "silver":
                return timeSilver;
            case "gold":
                return timeGold;
            case "master":
                return timeMaster;
            default:
                Debug.LogError("Wrong string name");
                return null;
        }
    }

    public void setCurrentLevel(int currentLevel)
    {
        this.currentLevel = currentLevel;
    }

    public void setTime(float time)
    {
        this.time = time;
    }

    public void setShootingUI(bool shootingUI)
    {
        this.shootingUI = shootingUI;
    }

    public void setMusic(bool music)
    {
        this.music = music;
    }

    public void setNotFirstRun(bool notFirstRun)
    {
        this.notFirstRun = notFirstRun;
    }


    public void raiseMoney(int difference){
        money += difference;
    }

    public void raiseCharacterStatsMember(int i, float difference){
        characterStats[i] += difference;
    }

    public void raiseLevel(int difference){
        level += difference;
    }

    public void setScores(int member, float time){
        scores[member] = time;
    }

    public void setMedalsMember(int i, int medal){
        medals[i] = medal;
    }

    public void setCurrentSaveFile(int currentSaveFile)
    {
        this.currentSaveFile = currentSaveFile;
    }

    public void raiseStatisticsMember(int member, float raise)
    {
        statistics[member] += raise;
    }
}
