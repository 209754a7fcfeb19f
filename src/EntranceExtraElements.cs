/*
 * Only holds a serialized array of GameObjects assigned in the inspector.
 */
using UnityEngine;

public class EntranceExtraElements : MonoBehaviour
{
    public GameObject[] extraElements;
}
