/*
 * Inspector asset for one wrestler: its prefab, avatar, attribute values limited to 50–92,
 * animation overrides, name, id and a fixed-size combo list. OnValidate runs whenever the asset is
 * edited. It resizes combos back to three entries, keeping existing values up to that length and
 * filling any new slots with zero.
 */
using System;
using UnityEngine;

///<summary>
/// Character profile
///</summary>
[CreateAssetMenu(fileName = "Character Profile", menuName = "Player Profile")]
public class Profile : ScriptableObject
{
    public GameObject prefab;
    public Sprite p_Avatar;

    [Space(10)]
    public Attributes playerAttributes;
    [Space(10)]
    public AnimatorOverrideController animatorOverride;
    [Space(8)]
    public string p_Name = "Wrestler_1";
    public int p_ID = 1;

    [Serializable]
    public struct Attributes
    {

        [Range(50, 92)]
        public float strength;
        [Range(50, 92)]
        public float stamina;
    }

    private static int combosLength = 3;
    [Space(10)]
    public int[] combos = new int[combosLength];

    private void OnValidate()
    {
        if (combos.Length != combosLength)
        {
            Debug.Log("You can not change the length of combos");
            Array.Resize<int>(ref combos, combosLength);
        }
    }

}
