using UnityEngine;

/// <summary>
/// On the object named "ForRumbleReferences": points the rumble scripts (AiScript.fallNow,
/// EntranceMover's rumble copy) at the object that carries the RampRumbleManager.
/// </summary>
public class RumbleGamePlayReferences : MonoBehaviour
{
    public GameObject rumbleGamePlayObjectSript;
}
