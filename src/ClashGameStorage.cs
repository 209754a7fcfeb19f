/*
 * Saves and loads the clash round team lists as binary files in the app's persistent data folder.
 * Each round has a save method that serializes the ArrayList it is given into its own file, and a
 * load method that, when that file exists, deserializes it and replaces the matching static list
 * in ClashConstants. A list written by one round's save is read back only by that round's load,
 * since each pair shares one file name.
 */
using System.Collections;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class ClashGameStorage : MonoBehaviour
{
    public static GameStorage storage;

    public float health;
    public float experience;

    // Use this for initialization 
    public void Awake()
    {
    }


    //This function saves the necessary data for the tournament
    public static void clashSave(ArrayList clashTeams)
    {
        // Every element of the list must be of a type marked serializable, or Serialize throws a
        // SerializationException.
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create overwrites any existing file, so each save replaces the previous list rather
        // than adding to it.
        FileStream file = File.Create(Application.persistentDataPath + "/clashTeamInfo.dat");

        for (int i = 0; i < ClashConstants.clashPlayingTeams.Count; i++)
        {
            tournamentTeam tournamentTeam = (tournamentTeam)ClashConstants.clashPlayingTeams[i];
        }

        // Writes the argument, not ClashConstants.clashPlayingTeams, so the caller chooses which
        // list is stored.
        bf.Serialize(file, clashTeams);
        file.Close();
    }


    //this function loads up the data saved by clashSave
    public static void clashLoad()
    {
        // With no file, clashPlayingTeams keeps its current contents.
        if (File.Exists(Application.persistentDataPath + "/clashTeamInfo.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();

            using FileStream file = File.Open(Application.persistentDataPath + "/clashTeamInfo.dat", FileMode.Open);

            // Throws InvalidCastException if the file holds something other than an ArrayList; on
            // success the static field points to a new list object, so references to the old list
            // do not see the loaded teams.
            ClashConstants.clashPlayingTeams = (ArrayList)bf.Deserialize(file);

            for (int i = 0; i < ClashConstants.clashPlayingTeams.Count; i++)
            {
                tournamentTeam tournamentTeam = (tournamentTeam)ClashConstants.clashPlayingTeams[i];
            }

            // The using declaration also disposes the stream when the block ends; a second close
            // has no further effect.
            file.Close();
        }
    }

    /// <summary>
    /// Writes the given list; clashS16Load reads this file back into clashQuarterFinalTeams.
    /// </summary>
    public static void clashS16Save(ArrayList clashSuper16Teams)
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/clashSuper16TeamInfo.dat");

        for (int i = 0; i < ClashConstants.clashQuarterFinalTeams.Count; i++)
        {
            tournamentTeam tournamentTeam = (tournamentTeam)ClashConstants.clashQuarterFinalTeams[i];
        }

        bf.Serialize(file, clashSuper16Teams);
        file.Close();
    }

    public static void clashS16Load()
    {
        // As in clashLoad, a missing file leaves the list unchanged.
        if (File.Exists(Application.persistentDataPath + "/clashSuper16TeamInfo.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();

            using FileStream file = File.Open(Application.persistentDataPath + "/clashSuper16TeamInfo.dat", FileMode.Open);
            ClashConstants.clashQuarterFinalTeams = (ArrayList)bf.Deserialize(file);

            for (int i = 0; i < ClashConstants.clashQuarterFinalTeams.Count; i++)
            {
                tournamentTeam tournamentTeam = (tournamentTeam)ClashConstants.clashQuarterFinalTeams[i];
            }

            file.Close();
        }
    }

    /// <summary>
    /// Writes the given list, which clashS8Load restores into clashKOTeams.
    /// </summary>
    public static void clashS8Save(ArrayList clashSuper8Teams)
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/clashSuper8TeamInfo.dat");

        for (int i = 0; i < ClashConstants.clashKOTeams.Count; i++)
        {
            tournamentTeam tournamentTeam = (tournamentTeam)ClashConstants.clashKOTeams[i];
        }

        bf.Serialize(file, clashSuper8Teams);
        file.Close();
    }

    public static void clashS8Load()
    {
        if (File.Exists(Application.persistentDataPath + "/clashSuper8TeamInfo.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();

            using FileStream file = File.Open(Application.persistentDataPath + "/clashSuper8TeamInfo.dat", FileMode.Open);
            ClashConstants.clashKOTeams = (ArrayList)bf.Deserialize(file);

            for (int i = 0; i < ClashConstants.clashKOTeams.Count; i++)
            {
                tournamentTeam tournamentTeam = (tournamentTeam)ClashConstants.clashKOTeams[i];
            }

            file.Close();
        }
    }

    /// <summary>
    /// Paired with clashSFLoad, which restores clashSFTeams from the same file.
    /// </summary>
    public static void clashS4Save(ArrayList clashSFTeams)
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/clashSFTeamInfo.dat");

        for (int i = 0; i < ClashConstants.clashSFTeams.Count; i++)
        {
            tournamentTeam tournamentTeam = (tournamentTeam)ClashConstants.clashSFTeams[i];
        }

        bf.Serialize(file, clashSFTeams);
        file.Close();
    }

    public static void clashSFLoad()
    {
        if (File.Exists(Application.persistentDataPath + "/clashSFTeamInfo.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();

            using FileStream file = File.Open(Application.persistentDataPath + "/clashSFTeamInfo.dat", FileMode.Open);
            ClashConstants.clashSFTeams = (ArrayList)bf.Deserialize(file);

            for (int i = 0; i < ClashConstants.clashSFTeams.Count; i++)
            {
                tournamentTeam tournamentTeam = (tournamentTeam)ClashConstants.clashSFTeams[i];
            }

            file.Close();
        }
    }

    /// <summary>
    /// Paired with clashFinalLoad, which restores clashFinalTeams.
    /// </summary>
    public static void clashFinalSave(ArrayList clashFinalTeams)
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/clashfinalTeamInfo.dat");

        for (int i = 0; i < ClashConstants.clashFinalTeams.Count; i++)
        {
            tournamentTeam tournamentTeam = (tournamentTeam)ClashConstants.clashFinalTeams[i];
        }

        bf.Serialize(file, clashFinalTeams);
        file.Close();
    }

    public static void clashFinalLoad()
    {
        if (File.Exists(Application.persistentDataPath + "/clashfinalTeamInfo.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();

            using FileStream file = File.Open(Application.persistentDataPath + "/clashfinalTeamInfo.dat", FileMode.Open);
            ClashConstants.clashFinalTeams = (ArrayList)bf.Deserialize(file);

            for (int i = 0; i < ClashConstants.clashFinalTeams.Count; i++)
            {
                tournamentTeam tournamentTeam = (tournamentTeam)ClashConstants.clashFinalTeams[i];
            }

            file.Close();
        }
    }
}
