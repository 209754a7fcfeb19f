/*
 * Shows one player model from Players, chosen by the saved SelectedPlayer preference, which
 * defaults to 1. During player creation a locked choice falls back to player 1; in other menu
 * states the saved choice is used as is. SelectPlayer activates the single matching model and
 * deactivates the rest. An object named Player_Menu is also pinned to a fixed position every
 * frame.
 */
using UnityEngine;

public class SetupMyPlayerScript : MonoBehaviour {
	public static int beardNo;
	public static int moustacheNo;
	public static int hairNo;
	public static int gloveNo;
	public static int skinNo;
	public static int tattooNo;
	public static int shortNo;
    public static int shoesNo;
    public static int shirtNo;

	public Material OwnPlayerGlovesMaterial;
	public Material OwnPlayerBodyMaterial;
	public Material OwnPlayerTattooMaterial;
	public Material OwnPlayerShortsMaterial;
	public Material OwnPlayerShoesMaterial;
    public Material OwnPlayerShirtMaterial;

	GameObject PlayerHead=null;
	GameObject childPrefab=null;
	GameObject LeftHand=null;
	GameObject RightHand=null;
	string beard=null;
	string moustache=null;
	string hair=null;
	string leftGloves=null;
	string rightGloves=null;

    public GameObject[] Players;
    public Avatar[] PlayersAvatar;
    int selectedPlayer;
    // Use this for initialization
    void Start () {
        // SelectedPlayer is 1-based, and index 0 in Players (and in IsPlayerUnlocked) matches player 1.
        selectedPlayer = PlayerPrefs.GetInt("SelectedPlayer", 1);

        	
		if(MenuManager.state == MenuManager.MenuState.PLAYER_CREATE){
            if (PrefabsContainer.instance.gameConstants.IsPlayerUnlocked(selectedPlayer - 1))
                SelectPlayer();
            else
            {
                selectedPlayer = 1;
                SelectPlayer();
            }
		}else {
            selectedPlayer = PlayerPrefs.GetInt("SelectedPlayer", 1);

            SelectPlayer();
        }

	}

    void SelectPlayer()
    {
        // A selection outside 1..Players.Length matches no index, so every model is hidden.
        for (int i = 0; i < Players.Length; i++)
        {
            if (i == selectedPlayer-1)
            {
                Players[i].SetActive(true);
            }
            else
            {
                Players[i].SetActive(false);
       
            }
        }
    }

	// Update is called once per frame
	void Update () 
	{

        // This runs every frame, so any move of Player_Menu is undone on the next frame.
        if (gameObject.name.Equals("Player_Menu"))
            transform.position = new Vector3(0, -0.22f, 0);
    }
}
