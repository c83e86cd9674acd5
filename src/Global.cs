/*
 * Holds game progress in static fields and stores it as JSON in info.dat under
 * Application.persistentDataPath. The first Global instance survives scene loads and is reached
 * through Global.global. SaveShards copies the nine int fields into a PlayerData record and writes
 * it, LoadShards reads it back, and Delete overwrites the file with a fresh record.
 */
using UnityEngine;
using System.IO;

public class Global : MonoBehaviour
{
    public static Global global;

    // can be accessed anywhere
    public static int shards = 0;
    public static int buynum = 0;
    public static int bgID = 0;
    public static int deaths = 0;
    public static int jumps = 0;
    public static int d_jumps = 0;
    public static int distance = 0;
    public static int longest = 0;
    public static int totalTime = 0;
    /// <summary>
    /// Each row pairs a cost, stored as text, with an upgrade label; the last row has a blank cost.
    /// </summary>
    public static string[,] buyInfo = new string[,]
    {
        {"1", "Move"},
        {"1", "Jump"},
        {"2", "Obstacles"},
        {"5", "New Cube"},
        {"10", "Music"},
        {"25", "Platforms"},
        {"50", "Background"},
        {"75", "Double Jump"},
        {"100", "PowerUps"},
        {"200", "Speed Up"},
        {"500", "Extra Life"},
        {" ", "There's no more upgrades"}
    };

    void Awake()
    {
        // DontDestroyOnLoad keeps the first object alive, so any later Global created by a scene
        // load is destroyed here.
        if (global == null)
        {
            DontDestroyOnLoad(gameObject);
            global = this;
        }else if (global != this)
        {
            Destroy(gameObject);
        }
    }

    public void SaveShards()
    {
        PlayerData data = new PlayerData();
        data.shards = shards;
        data.buynum = buynum;
        data.bgID = bgID;
        data.deaths = deaths;
        data.jumps = jumps;
        data.d_jumps = d_jumps;
        data.distance = distance;
        data.longest = longest;
        data.totalTime = totalTime;

        File.WriteAllText(Application.persistentDataPath + "/info.dat", JsonUtility.ToJson(data));
    }

    public void LoadShards()
    {
        // If the file is missing or its JSON fails to parse, the static fields keep their current
        // values.
        if(File.Exists(Application.persistentDataPath + "/info.dat"))
        {
            string json = File.ReadAllText(Application.persistentDataPath + "/info.dat");

            PlayerData data = null;
            try
            {
                data = JsonUtility.FromJson<PlayerData>(json);
            }
            catch (System.ArgumentException)
            {
            }

            if (data != null)
            {
                shards = data.shards;
                buynum = data.buynum;
                bgID = data.bgID;
                deaths = data.deaths;
                jumps = data.jumps;
                d_jumps = data.d_jumps;
                distance = data.distance;
                longest = data.longest;
                totalTime = data.totalTime;
            }
        }
    }

    public void Delete()
    {
        // A fresh PlayerData has every field at 0, so the file becomes all zeros. Nothing is
        // written if the file does not exist, and the static fields in memory stay unchanged.
        if (File.Exists(Application.persistentDataPath + "/info.dat"))
        {
            PlayerData data = new PlayerData();
            data.shards = 0;
            data.buynum = 0;

            File.WriteAllText(Application.persistentDataPath + "/info.dat", JsonUtility.ToJson(data));
        }
    }
}
[System.Serializable]
class PlayerData
{
    public int shards;
    public int buynum;
    public int bgID;
    public int deaths;
    public int jumps;
    public int d_jumps;
    public int distance;
    public int longest;
    public int totalTime;
}
