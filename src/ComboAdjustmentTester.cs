using UnityEngine;

public class ComboAdjustmentTester : MonoBehaviour
{
    [SerializeField]
    private GameConstants gameConstants;

    [SerializeField]
    private ComboAdjustmentTester opponent;

    [SerializeField]
    private Animator playerAnim;

    [SerializeField]
    private float[] currentlyUsingCombos__Distances;

    [Space(10)]
    [SerializeField]
    private bool shouldUseCustomDistance = false;     //use this if the combos distances aren't updated from game constants

    [SerializeField]
    private float distanceToUse;

    public int comboToAttack = 0;

    private Vector3 startPosition;
    private Vector3 startRotation;
    private Vector3 vect;

    // Start is called before the first frame update
    void Start()
    {
        gameConstants = PrefabsContainer.instance.gameConstants;

        startPosition = transform.position;
        startRotation = transform.eulerAngles;

        currentlyUsingCombos__Distances = gameConstants.Attacking_Distance_ComboGetup;
        playerAnim = GetComponent<Animator>();
    }

    public void Attack()
    {
        SetPosition();
        playerAnim.SetFloat("ComboNumber", comboToAttack);
        playerAnim.SetTrigger("Attack");

        opponent.comboToAttack = comboToAttack;
        opponent.Impact();
    }

    /// <summary>
    /// Moves this wrestler along the line to the opponent until the gap equals the combo's
    /// distance.
    /// </summary>
    public void SetPosition()
    {
        //Step 1: get the distance between the player and opponent wrestler
        vect = opponent.transform.localPosition - transform.localPosition;   //vect is a vector3 variable

        //Step 2: normalize the distance
        vect = vect.normalized;

        //Step - 3 WHAT TO USE CUSTOM DISTANCE / CONSTANT DISTANCE , THIS IS USED WHEN USEING A CUSTOM DISTANCE INSTEAD OF GAME CONSTANTS RECORDED DISTANCES
        //=                   THIS IS USEFUL IF UPDATING GAMECONSTANTS IS TARDIOUS!!!
        float temp = distanceToUse;
        // When custom distance is off, the value set in the inspector is overwritten with the
        // game-constant value for this combo.
        if (shouldUseCustomDistance == false)
        {
            // comboToAttack must be a valid index into Attacking_Distance_ComboGetup.
            distanceToUse = currentlyUsingCombos__Distances[comboToAttack];
        }

        //Step 3: multiply the normalized distance by the distance between the player and opponent minus the distance to be used

        float disToOpponent = Vector3.Distance(transform.position, opponent.transform.position);
        // Gap 5 and distance 1.5 moves 3.5 closer; a gap smaller than the distance gives a
        // negative value and moves away.
        vect *= disToOpponent - distanceToUse;

        transform.localPosition += vect;
    }

    public void Impact()
    {
        playerAnim.SetFloat("ComboNumber", comboToAttack);
        playerAnim.SetTrigger("Impact");
    }

    /// <summary>
    /// Resets this wrestler and its opponent to where they started.
    /// </summary>
    public void ResetPos()
    {
        transform.position = startPosition;
        transform.eulerAngles = startRotation;

        opponent.transform.position = opponent.startPosition;
        opponent.transform.eulerAngles = opponent.startRotation;
    }
}
