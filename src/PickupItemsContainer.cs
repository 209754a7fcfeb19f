/*
 * Holds the chair, table and ladder props, and the first instance to wake becomes the static
 * instance. Awake shows all three when the mode is not clash mode and props are enabled. Otherwise
 * it hides them and clears their allowed flags.
 */
using UnityEngine;

public class PickupItemsContainer : MonoBehaviour
{
    public GameObject chair;
    public GameObject table;
    public GameObject ladder;

    public bool isChairAllowed;
    public bool isTableAllowed;
    public bool isLadderAllowed;

    public static PickupItemsContainer instance;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        if(PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            // In tutorial mode both branches are skipped, so the props keep their scene state and
            // allowed flags.
            return;
        }
        if ((PrefabsContainer.instance.gameConstants.mode != GameConstants.GameMode.CLASHMODE) &&(PrefabsContainer.instance.gameConstants.shouldEnableProps ))
        {
            chair.SetActive(true);
            table.SetActive(true);
            ladder.SetActive(true);
        }
        else
        {
            chair.SetActive(false);
            table.SetActive(false);
            ladder.SetActive(false);
            // Hidden props cannot be fought with.
            isChairAllowed = isTableAllowed = isLadderAllowed = false;
        }
    }

    void OnEnable()
    {
        
    }
}
