using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's bench, on the object tagged "SubstitutePlayer" beside its PlayerInstantiationScript:
/// the twin of SubstituteEnemyManager. The bench copies are LevelManager.Player_Substitutes, named P1
/// to P5 after the bench spot they stand on. ActionSwipeListener.switchPlayers calls SetPositionForSub,
/// then SubstitutePlayer, then SetPositionForIncoming, and puts the incoming fighter where
/// subPositioner ends up.
/// </summary>
public class SubstitutePlayerManager : MonoBehaviour
{
    public static SubstitutePlayerManager instance;

    public GameObject[] ownPlayers = new GameObject[5]; // SecondaryPlayerInstantiationScript fills slot 1
    public GameObject subPositioner;

    // One entry per bench spot, P1 to P5.
    public List<SubstitutePositions> substitutePositions = new List<SubstitutePositions>();
    GameObject subTo;

    [System.Serializable]
    public class SubstitutePositions
    {
        public Vector3 incoming;
        public Vector3 outgoing;
        public Vector3 outgoingRotation;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The spot of the chosen substitute's copy, taken from its name: P1 to P5 give 0 to 4, any
    /// other name -1 (the positioner is then left where it is).
    /// </summary>
    int Spot()
    {
        return System.Array.IndexOf(new string[] { "P1", "P2", "P3", "P4", "P5" }, subTo.name);
    }

    /// <summary>
    /// SelectedSubstitute is 1-based. The positioner takes the spot's outgoing place and rotation; the
    /// rotation stays for the incoming fighter.
    /// </summary>
    public void SetPositionForSub()
    {
        subTo = LevelManager.instance.Player_Substitutes[PrefabsContainer.instance.gameConstants.SelectedSubstitute - 1];
        int spot = Spot();
        if (spot < 0)
            return;
        subPositioner.transform.localPosition = substitutePositions[spot].outgoing;
        subPositioner.transform.localEulerAngles = substitutePositions[spot].outgoingRotation;
    }

    // Relies on SetPositionForSub having set subTo first.
    public void SetPositionForIncoming()
    {
        int spot = Spot();
        if (spot < 0)
            return;
        subPositioner.transform.localPosition = substitutePositions[spot].incoming;
    }

    /// <summary>
    /// The board after the swap: the chosen substitute's copy is hidden, and the copy of the fighter
    /// going out (CurrentActivePlayer, still the old one here) takes its name, place, rotation and
    /// scale; every other copy is shown.
    /// </summary>
    public void SubstitutePlayer()
    {
        var bench = LevelManager.instance.Player_Substitutes;
        int selected = PrefabsContainer.instance.gameConstants.SelectedSubstitute - 1;
        int current = PrefabsContainer.instance.gameConstants.CurrentActivePlayer - 1;

        bench[current].name = bench[selected].name;
        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
        {
            if (i == selected)
            {
                bench[i].SetActive(false);
                bench[current].transform.localPosition = bench[i].transform.localPosition;
                bench[current].transform.localEulerAngles = bench[i].transform.localEulerAngles;
                bench[current].transform.localScale = bench[i].transform.localScale;
            }
            else
            {
                bench[i].SetActive(true);
            }
        }
    }
}
