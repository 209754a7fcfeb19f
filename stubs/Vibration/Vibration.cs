// Stand-in for the Vibration plug-in (global static class, the device): a vibration is printed.
using UnityEngine;

public static class Vibration
{
    public static void Vibrate(long milliseconds) => Debug.Log($"Vibrate {milliseconds} ms");
}
