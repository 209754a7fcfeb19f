using UnityEngine;

/// <summary>
/// Gives a newly spawned fighter the per-fighter helpers the match finds by tag: its camera focus
/// point and its chair grip, tagged for the side it fights on.
/// </summary>
public static class BoneScript
{
    public static void AttachBonesToPlayer(Transform fighter)
    {
        Tag(fighter, "inFightCameraFocusPoint", "PlayerCamerFocus");
        Tag(fighter, "ChairGrip", "ChairGrip");
    }

    public static void AttachBonesToEnemy(Transform fighter)
    {
        Tag(fighter, "inFightCameraFocusPoint", "EnemyCameraFocus");
        Tag(fighter, "ChairGrip", "EnemyChairGrip");
    }

    static void Tag(Transform fighter, string bone, string tag)
    {
        foreach (Transform t in fighter.GetComponentsInChildren<Transform>(true))
            if (t.name == bone)
                t.gameObject.tag = tag;
    }
}
