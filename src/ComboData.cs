/*
 * A serializable record of a combo's name, number and count, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class ComboData{


    public int counts;
    public string name;
    public int comboNumber;


}
