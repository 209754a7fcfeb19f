using Assets.Plugins.SmartLevelsMap.Scripts;
using UnityEngine;

public class LevelsOfPlayer : MonoBehaviour
{


    int levelsCompleted_By_ThisPlayer;
    public static LevelsOfPlayer _instance;
    void Awake()
    {
        // Only the first instance is kept as _instance.
        if (_instance == null)
        {
            _instance = this;
        }
    }
    /// <summary>
    /// Rebuilds the level map from the selected wrestler's saved progress.
    /// </summary>
    public void SetProgressOfThisPlayer()
    {
        levelsCompleted_By_ThisPlayer = PrefabsContainer.instance.gameConstants.GetLevels_ForSelectedPlayer();
        // Clears the map first, so progress from a previously selected wrestler does not remain.
        LevelsMap.ClearAllProgress();
        // Levels are 1-based: 3 completed marks levels 1, 2 and 3 with their stars.
        for (int i = 1; i <= levelsCompleted_By_ThisPlayer; i++)
        {
            LevelsMap.CompleteLevel(i, PrefabsContainer.instance.gameConstants.GetStarsOfLevel_ForSelectedPlayer(i));
        }
    }
    // The level map shows the selected wrestler's progress from its first frame.
    void Start()
    {
        SetProgressOfThisPlayer();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
