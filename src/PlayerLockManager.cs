/*
 * Keeps a lock marker over each selectable player. At start, each lock is shown or hidden from the
 * saved unlock state, or all of them are hidden when shouldShowLock is off. Every frame, each lock
 * is moved to its player's position plus offset. Locks is indexed in parallel with Players and
 * needs at least as many entries.
 */
using System.Collections.Generic;
using UnityEngine;
using MalbersAnimations.Selector;

public class PlayerLockManager : MonoBehaviour
{
    public static PlayerLockManager instance;

    public bool shouldShowLock = true;

    public List<Transform> Players = new List<Transform>();
    public List<Transform> Locks = new List<Transform>();
    public Vector3 offset;

    private void Awake()
    {
        // Only the first instance becomes the static reference; later ones stay in the scene but
        // are not referenced.
        if (instance == null)
        {
            instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        InitializeLocks();
    }

    private void InitializeLocks()
    {
        if (shouldShowLock)
        {
            for (int lockIndex = 0; lockIndex < Players.Count; lockIndex++)
            {
                if (PrefabsContainer.instance.gameConstants.IsPlayerUnlocked(lockIndex) == true)
                {
                    Locks[lockIndex].gameObject.SetActive(false);
                }
                else
                {
                    Locks[lockIndex].gameObject.SetActive(true);
                }

            }
        }
        else
        {
            for (int i = 0; i < Players.Count; i++)
            {              
                    Locks[i].gameObject.SetActive(false);           
            }
        }
    }

    public void UnlockItem(int itemNumber)
    {
        // itemNumber is 1-based: unlocking item 3 hides Locks[2].
        Locks[itemNumber - 1].gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < Players.Count; i++)
        {
            Vector3 lockPosition = new Vector3(Players[i].position.x + offset.x, Players[i].position.y + offset.y, Players[i].position.z + offset.z);
            Locks[i].position = lockPosition;
        }
    }

    public void AddCoins(int coins)
    {
        // Adds coins by reading the saved total, adding the amount, and writing the sum back.
        int currentCoins = PrefabsContainer.instance.gameConstants.getCoins();
        currentCoins += coins;
        PrefabsContainer.instance.gameConstants.updateCoins(currentCoins);
    }
}
