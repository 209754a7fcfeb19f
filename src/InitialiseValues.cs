/*
 * On first launch, tracked by the ValuesInitialised PlayerPrefs flag, it unlocks the first two
 * wrestlers, initialises player values, fills the selected-player slots and turns sound on. Every
 * launch then sets the entrance mode to Car.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitialiseValues : MonoBehaviour
{
    void Awake()
    {
       
    }

    private void Start()
    {
        if (PlayerPrefs.GetInt("ValuesInitialised") != 1)
        {

            // Unlocks wrestler indexes 0 and 1.
            for (int i = 0; i < 2; i++)
            {
                PrefabsContainer.instance.gameConstants.UnlockPlayer(i);

            }
            PrefabsContainer.instance.gameConstants.Initialise_PlayersValues();
            PrefabsContainer.instance.gameConstants.SetSelectedPlayer(0, 1);
          PlayerPrefs.SetInt("ValuesInitialised", 1);//set the flag to 1 indicating that the values are intialized for the first time
            PlayerPrefs.Save();


            // Slot i gets wrestler i + 1, so slot 0 holds wrestler 1 and slot 1 holds wrestler 2.
            for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
            {
                PrefabsContainer.instance.gameConstants.SetSelectedPlayer(i, i + 1);

            }

            PlayerPrefs.SetInt("soundEnabled", 1);//set the sound to true
        }
        PrefabsContainer.instance.gameConstants.entranceMode = GameConstants.EntranceModes.Car;
    }

}
