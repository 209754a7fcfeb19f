/*
 * Walks the player through a timed chain of attack prompts, then returns to the main menu. Awake
 * hides the HUD and schedules the jab prompt 4 seconds later. Each StartFor method shows a button
 * and text, and each matching Performed method marks its slot in attacks and uses Invoke to
 * schedule the next prompt. The order is jab, kick, cross punch, combo, weapon, substitute, then
 * the closing message. Because Invoke looks methods up by their string names, renaming any method
 * in the chain silently breaks it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialMenuManager : MonoBehaviour
{
    enum TutorialState
    {
        JAB,
        CROSS,
        UPPER_CUT_RIGHT,
        UPPER_CUT_LEFT,
        HOOK_RIGHT,
        HOOK_LEFT,
        DOUBLE_TAP,
        COMBO,
        Move_Up,
        Move_Right,
        Move_Left,
        Move_Down,
        Switch_Player,
        FINISHED
    }
    /// <summary>
    /// Seconds between a performed step and the next prompt, passed to Invoke as a float.
    /// </summary>
    private int delayBetweenNextAction = 3;
    public  Text instructionLabel;
    public GameObject InstructionBar;
    public GameObject closeButton;

    public GameObject punchesButton,kicksButton,
               doublePunchButton,cutPunchesButton,
               comboButton,switchButton;

    public GameObject pointer_punchesButton, pointer_kicksButton,
               pointer_doublePunchButton, pointer_cutPunchesButton,
               pointer_comboButton, pointer_switchButton;

    public GameObject arrow;

    /// <summary>
    /// One flag per step: 0 jab, 1 kick, 2 cross punch, 3 double punch, 4 combo, 5 substitute, 6
    /// weapon.
    /// </summary>
    public bool[] attacks;
    public bool tutorialEnded;

    TutorialState state;

    public static TutorialMenuManager instance;

    private void Awake()
    {
        // The first instance is kept; a later one still runs the rest of Awake but doesn't replace
        // it.
        if (instance == null)
        {
            instance = this;
        }

        tutorialEnded = false;
        attacks = new bool[7];

        for (int i = 0; i < attacks.Length; i++)
        {
            attacks[i] = false;
        }

        comboButton.SetActive(false);
        SetAllButton_Inactive();
        Invoke("StartForJab", 4f);
        // Requires an object tagged HUD that has a Canvas, because FindWithTag returns null when
        // no such object exists.
        GameObject.FindWithTag("HUD").GetComponent<Canvas>().enabled = false;
        PrefabsContainer.instance.gameConstants.inTutorialAttackWithWeapon = false;
        PrefabsContainer.instance.gameConstants.inTutotialSubstitute = false;
    }

    /// <summary>
    /// Hides the main buttons and their pointers. doublePunchButton and its pointer are not touched
    /// here.
    /// </summary>
    void SetAllButton_Inactive()    {

        punchesButton.SetActive( false);
        kicksButton.SetActive(false);
        comboButton.SetActive(false);
        switchButton.SetActive(false);
        cutPunchesButton.SetActive(false);

        pointer_punchesButton.SetActive(false);
        pointer_kicksButton.SetActive(false);
        pointer_comboButton.SetActive(false);
        pointer_switchButton.SetActive(false);
        pointer_cutPunchesButton.SetActive(false);

        // GetComponent yields null when there's no Animator, and Unity treats that as false, so
        // the pointer is skipped.
        if (pointer_punchesButton.GetComponent<Animator>())
        { 
            pointer_punchesButton.GetComponent<Animator>().SetBool("Animate",false);
        }    

    }

    void PressAgain()
    {
        instructionLabel.text = "Press Again to Perform another Attack";
        if (pointer_punchesButton.GetComponent<Animator>())
        {
            pointer_punchesButton.GetComponent<Animator>().SetBool("Animate", false);
        }
       
        // Turning Animate off and then back on after 1.5 seconds restarts the pointer's animation.
        Invoke("AnimateButton", 1.5f);
    }
    void AnimateButton()
    { 
        if (pointer_punchesButton.GetComponent<Animator>())
        {
            pointer_punchesButton.GetComponent<Animator>().SetBool("Animate", true);
        }
    }
    void StartForJab()
    {
        // If the jab was done before its prompt, the prompt is skipped; JabPerformed has already
        // scheduled the kick step.
        if (attacks[0] == true)
        {
            return;
        }
        state = TutorialState.JAB;

        punchesButton.SetActive(true);
        pointer_punchesButton.SetActive(true);
        instructionLabel.text = " Tap button to Perform a Jab or Hook";
        AnimateButton();

    }

    public void JabPerformed()
    {
        // Together with the attacks check below, this makes each Performed method act only on its
        // first call; repeats return early and schedule nothing.
        if (state == TutorialState.FINISHED || state == TutorialState.UPPER_CUT_LEFT || state == TutorialState.HOOK_LEFT || state == TutorialState.DOUBLE_TAP)
        {
            return;
        }
        if (attacks[0] == true)
        {
            return;
        }

        instructionLabel.text =  "Great!!!";
        animateLabel();
        SetAllButton_Inactive();
        attacks[0] = true;
        Invoke("StartForKick", delayBetweenNextAction);
    }

    void StartForKick()
    {
        if (attacks[1] == true)
        {
            return;
        }

        state = TutorialState.CROSS;

        kicksButton.SetActive(true);
        pointer_kicksButton.SetActive(true);
        instructionLabel.text = "Tap this button to Perform Kick";
        AnimateButton();
    }

    /// <summary>
    /// Sent by name by the ActionSwipeListener beside this when the kick button's second press
    /// lands (AttackSwipeRight).
    /// </summary>
    void KicksPerformed()
    {
        if (state == TutorialState.FINISHED || state == TutorialState.UPPER_CUT_RIGHT || state == TutorialState.HOOK_RIGHT || state == TutorialState.DOUBLE_TAP)
        {
            return;
        }
        if (attacks[1] == true)
        {
            return;
        }
        instructionLabel.text = "Great!!!";
        animateLabel();
        SetAllButton_Inactive();
        attacks[1] = true;
        // Only the punch pointer's Animator is driven by AnimateButton, even when another pointer
        // is shown.
        Invoke("StartForCutPunches", delayBetweenNextAction);
    }
    
    void StartForCutPunches()
    {
        if (attacks[2] == true)
        {
            return;
        }
        state = TutorialState.CROSS;

        cutPunchesButton.SetActive(true);
        pointer_cutPunchesButton.SetActive(true);
        instructionLabel.text = "Tap, To Perform a Cross Punch!";

    }

    void CutPunchesPerformed()
    {
        if (state == TutorialState.FINISHED || state == TutorialState.UPPER_CUT_RIGHT || state == TutorialState.HOOK_RIGHT || state == TutorialState.DOUBLE_TAP)
        {
            return;
        }
        if (attacks[2] == true)
        {
            return;
        }

        instructionLabel.text = "Great!!!";
        animateLabel();
        SetAllButton_Inactive();
        attacks[2] = true;
        // The combo prompt follows the cross punch directly, without the double punch step.
        Invoke("StartForCombo", delayBetweenNextAction);
    }

    void StartForDoublePunch()
    {
        if (attacks[3] == true)
        {
            return;
        }
        state = TutorialState.CROSS;
        instructionLabel.text = "Tap, To Perform Double Punch!";

    }

    void DoublePunchPerformed()
    {
        if (state == TutorialState.FINISHED || state == TutorialState.UPPER_CUT_RIGHT || state == TutorialState.HOOK_RIGHT || state == TutorialState.DOUBLE_TAP)
        {
            return;
        }
        if (attacks[3] == true)
        {
            return;
        }
        instructionLabel.text =  "Great!!!";
        animateLabel();
        SetAllButton_Inactive();
        attacks[3] = true;

        Invoke("StartForCombo", delayBetweenNextAction);
    }

    void StartForCombo()
    {
        if (attacks[4] == true)
        {
            return;
        }

        state = TutorialState.CROSS;

        comboButton.SetActive(true);
        pointer_comboButton.SetActive( true);
        instructionLabel.text = "Tap, To Perform Combo!";
    }

    void ComboPerformed()
    {
        if (state == TutorialState.FINISHED || state == TutorialState.UPPER_CUT_RIGHT || state == TutorialState.HOOK_RIGHT || state == TutorialState.DOUBLE_TAP)
        {
            return;
        }
        if (attacks[4] == true)
        {
            return;
        }

        instructionLabel.text =  "Great!!!";
        animateLabel();
        SetAllButton_Inactive();
        attacks[4] = true;
        // After the combo come the weapon and then the substitution step.
        Invoke("StartForWeapon", 2f);
    }

    void StartForSwitch()
    {

        if (attacks[5] == true)
        {
            return;
        }

        state = TutorialState.CROSS;

        switchButton.SetActive(true);
        // Substitutes are enabled through the static ActionSwipeListener instance, so one must
        // already exist.
        ActionSwipeListener.instance.EnableAllSubs();
        pointer_switchButton.SetActive(true);

        instructionLabel.text = "Tap button To Substitute!";

    }

    void SwitchPerformed()
    {
        if (state == TutorialState.FINISHED || state == TutorialState.UPPER_CUT_RIGHT || state == TutorialState.HOOK_RIGHT || state == TutorialState.DOUBLE_TAP)
        {
            return;
        }
        if (attacks[5] == true)
        {
            return;
        }

        instructionLabel.text =  "Great! You called to Substitute the player";
        animateLabel();
        SetAllButton_Inactive();
        attacks[5] = true;
        // The closing message comes 8 seconds later, which leaves the success text up longer than
        // the usual delay.
        Invoke("endOfTutorialMessage", 8f);
    }
    /// <summary>
    /// Shows punch and kick for moving to a weapon and clears the weapon-attack flag;
    /// StartAttackWeapon later sets it and shows the arrow.
    /// </summary>
    public void StartForWeapon()
    {
        if (attacks[6] == true)
        {
            return;
        }

        PrefabsContainer.instance.gameConstants.ResetNecessaryValues();
        state = TutorialState.CROSS;
        PrefabsContainer.instance.gameConstants.inTutorialAttackWithWeapon = false;
        arrow.SetActive(false);
        punchesButton.SetActive(true);
        kicksButton.SetActive(true);
        comboButton.SetActive( false);
        switchButton.SetActive(false);
        instructionLabel.text = "Use Joystick to Move towards any weapon to attack with";
    }

    public void StartAttackWeapon()
    {
        if (attacks[6] == true)
        {
            return;
        }

        state = TutorialState.CROSS;
        // The shared constants carry this flag, so other scripts can see that a weapon attack is
        // now expected.
        PrefabsContainer.instance.gameConstants.inTutorialAttackWithWeapon = true;
        arrow.SetActive(true);
        punchesButton.SetActive(true);
        kicksButton.SetActive(true);
        comboButton.SetActive(false);
        switchButton.SetActive(false);
        instructionLabel.text = "Tap Button to attack with this Weapon";
    }

    void WeaponAttackPerformed()
    {
        if (state == TutorialState.FINISHED || state == TutorialState.UPPER_CUT_RIGHT || state == TutorialState.HOOK_RIGHT || state == TutorialState.DOUBLE_TAP)
        {
            return;
        }
        if (attacks[6] == true)
        {
            return;
        }
        instructionLabel.text = "Great!!!";
        animateLabel();
        arrow.SetActive(false);
        // Unlike the other steps, the punch and kick buttons stay visible after a weapon attack
        // instead of being hidden.
        punchesButton.SetActive(true);
        kicksButton.SetActive(true);
        comboButton.SetActive(false);
        switchButton.SetActive(false);
        attacks[6] = true;
        Invoke("StartForSwitch", delayBetweenNextAction);
    }

    void endOfTutorialMessage()
    {
        PrefabsContainer.instance.gameConstants.ResetNecessaryValues();
        // GetComponent looks on this same GameObject, so an ActionSwipeListener must sit beside
        // this script.
        GetComponent<ActionSwipeListener>().playingCombo = false;
        PrefabsContainer.instance.gameConstants.ComboCheck = false;

        instructionLabel.text = "Thats it for NOW !!!";
        tutorialEnded = true;
        // After 3 seconds the tutorial closes and the main menu loads.
        Invoke("closeButtonCliced", delayBetweenNextAction);

    }

    void displayPracticeMessage()
    {
        instructionLabel.text = "Do some practice and get your hands on";
        closeButton.SetActive(true);
        // With a delay of 3, the panel hides at 6 seconds and the tutorial closes at 7.
        Invoke("distroyInstructionPanel", delayBetweenNextAction * 2);
        Invoke("closeButtonCliced", 7f);

    }

    void distroyInstructionPanel()
    {
            // This deactivates the label's parent rather than destroying it.
            instructionLabel.transform.parent.gameObject.SetActive(false);
    }
    void animateLabel()
    {
    }

    public void closeButtonCliced()
    {
        // Destroy takes effect at the end of the frame, so the unlock and the scene load below
        // still run.
        Destroy(transform.root.gameObject);
        PrefabsContainer.instance.gameConstants.unlockItem("Tutorial");
        ControllerScript.LoadMainMenuScene();
    }

    public void settingButtonCliced()
    {
        // Each click creates a new copy of the settings prefab.
        Instantiate(PrefabsContainer.instance.SettingsMenu);
    }

}
