/*
 * Round-trips combo data through JsonUtility. SaveDataToJson writes each comboData entry to its
 * own JSON string, and RetrieveDataFromJson parses them back into retrievedData at the same
 * indexes. Start fills the first ten entries, so comboData needs at least ten elements.
 */
using System.Collections.Generic;
using UnityEngine;

public class JsonTest : MonoBehaviour
{
    [System.Serializable]
    public class ComboData
    {
        public int counts;
        public string name;
        public int comboNumber;

    }
    public string[] savedToJson_String;

    public List<ComboData> comboData= new List<ComboData>();
    public List<ComboData> retrievedData = new List<ComboData>();

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < 10; i++)
        {
            comboData[i].counts = 1;
            comboData[i].name = "Combo " + (i + 1);
            comboData[i].comboNumber = i;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SaveDataToJson()
    {
        savedToJson_String = new string[comboData.Count];
        for (int i = 0; i < comboData.Count; i++)
        {
            savedToJson_String[i] = JsonUtility.ToJson(comboData[i]);
            
        }

    }
    public void RetrieveDataFromJson()
    {
        for (int i = 0; i < comboData.Count; i++)
        {

            // SaveDataToJson must run first, and retrievedData must already hold at least as many
            // entries as comboData.
            retrievedData[i] = JsonUtility.FromJson<ComboData>(savedToJson_String[i]);
        }

    }
}
