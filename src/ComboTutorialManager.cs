/*
 * Walks a first-time player through the combo menu in steps: choose a combo, watch it, press add,
 * see the inventory, then exit. Each step sets the instruction text with a bounce animation and
 * shows one of three pointers. It also moves the highlighted element under tutorialPanel and
 * returns earlier ones to originToMoveTo. ComboSelectionMenuManager drives the steps while its
 * static state is Tutorial: its attack timer calls PlayingCombo with the clip length, and BuyCombo
 * calls PointInventoryItems.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ComboTutorialManager : MonoBehaviour
{
    public GameObject combosContainer;
    public GameObject addButton;
    public GameObject removeButton;
    public GameObject itemsContainer;
    public GameObject priceDisplayer;
    public GameObject tutorialPanel;
    public GameObject originToMoveTo;

    public GameObject combosPointer;
    public GameObject addPointer;
    public GameObject inventoryPointer;

    public Text descriptionText;

    Coroutine comboWaitCoroutine;
    private void Start()
    {
        // Start and OnShow make the same choice: tutorial mode begins at the combo step; otherwise
        // the whole object is deactivated.
        if (ComboSelectionMenuManager.state == ComboSelectionMenuManager.ComboMenuStates.Tutorial)
        {
            ShowCombos();
        }
        else
        {
            HideTutorial();
        }
    }
    public void OnShow()
    {
        if (ComboSelectionMenuManager.state == ComboSelectionMenuManager.ComboMenuStates.Tutorial)
        {
            ShowCombos();
        }
        else
        {
            HideTutorial();
        }
    }
    public void ShowCombos()
    {
        combosContainer.transform.parent = tutorialPanel.transform;
        descriptionText.text = "Select any combo from the list";
        iTween.ScaleFrom(descriptionText.gameObject, iTween.Hash("x", 0f, "y", 0f, "z", 0, "Time", .6f, "ignoretimescale", true, "EaseType", "easeOutBounce"));
        iTween.ScaleTo(descriptionText.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", .6f, "ignoretimescale", true, "EaseType", "easeOutBounce", "delay", 1));

        combosPointer.SetActive(true);
        addPointer.SetActive(false);
        inventoryPointer.SetActive(false);
    }
    /// <summary>
    /// While the combo plays, the list returns to its origin, and the add button and price move
    /// into the panel; the panel, origin and items stay hidden until WaitForComboToPlay shows them
    /// again.
    /// </summary>
    public void PlayingCombo(float ofSeconds)
    {
        comboWaitCoroutine = StartCoroutine(WaitForComboToPlay(ofSeconds));
        combosContainer.transform.parent = originToMoveTo.transform;
        addButton.transform.parent = tutorialPanel.transform;
        priceDisplayer.transform.parent = tutorialPanel.transform;
        combosPointer.SetActive(false);
        priceDisplayer.SetActive(false);

        tutorialPanel.SetActive(false);
        originToMoveTo.SetActive(false);
        itemsContainer.SetActive(false);
    }
    IEnumerator WaitForComboToPlay(float w)
    {
        // Shows them again 0.25 s before the given length ends; for 1.5 s, that is after 1.25 s.
        yield return new WaitForSeconds(w-0.25f);
        priceDisplayer.SetActive(true);
        tutorialPanel.SetActive(true);
        originToMoveTo.SetActive(true);
        itemsContainer.SetActive(true);
        PointAddButton();
    }

    public void PointAddButton()
    {
        // Stops a pending WaitForComboToPlay so it cannot call this step again later.
        if (comboWaitCoroutine!= null)
        {
            StopCoroutine(comboWaitCoroutine);
        }
        descriptionText.text = "Click button to add combo for its price";
        iTween.ScaleFrom(descriptionText.gameObject, iTween.Hash("x", 0f, "y", 0f, "z", 0, "Time", .6f, "ignoretimescale", true, "EaseType", "easeOutBounce"));
        iTween.ScaleTo(descriptionText.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", .6f, "ignoretimescale", true, "EaseType", "easeOutBounce", "delay", 1));
        combosPointer.SetActive(false);
        addPointer.SetActive(true);
        inventoryPointer.SetActive(false);
    }

    public void PointInventoryItems()
    {
        // The add button and price go back to their origin, and the start-match button's animator
        // is enabled through the menu singleton.
        addButton.transform.parent = originToMoveTo.transform;
        priceDisplayer.transform.parent = originToMoveTo.transform;
        descriptionText.text = "Combo is added to your inventory";
        iTween.ScaleFrom(descriptionText.gameObject, iTween.Hash("x", 0f, "y", 0f, "z", 0, "Time", .6f, "ignoretimescale", true, "EaseType", "easeOutBounce"));
        iTween.ScaleTo(descriptionText.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", .6f, "ignoretimescale", true, "EaseType", "easeOutBounce", "delay", 1));

        combosPointer.SetActive(false);
        addPointer.SetActive(false);
        inventoryPointer.SetActive(true);

        ComboSelectionMenuManager.instance.startMatchButton.GetComponent<Animator>().enabled = true;

        // The follow-up message replaces this one after 1.5 s, unless ExitTutorial cancels it.
        Invoke("ChangeText",1.5f);
    }
    void ChangeText()
    {
        descriptionText.text = "You can add upto 3 combos now";
        iTween.ScaleFrom(descriptionText.gameObject, iTween.Hash("x", 0f, "y", 0f, "z", 0, "Time", .6f, "ignoretimescale", true, "EaseType", "easeOutBounce"));
        iTween.ScaleTo(descriptionText.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", .6f, "ignoretimescale", true, "EaseType", "easeOutBounce", "delay", 1));
    }

    public void ExitTutorial()
    {
        itemsContainer.transform.parent = originToMoveTo.transform;

        combosPointer.SetActive(false);
        addPointer.SetActive(false);
        inventoryPointer.SetActive(false);

        // Setting Default stops the menu from calling PlayingCombo and PointInventoryItems, and
        // cancelling ChangeText keeps it from overwriting the exit message; the object deactivates
        // itself five seconds later.
        ComboSelectionMenuManager.state = ComboSelectionMenuManager.ComboMenuStates.Default;
        CancelInvoke("ChangeText");
        descriptionText.text = "Selected combo will be used by Player to Hit Enemy";
        iTween.ScaleFrom(descriptionText.gameObject, iTween.Hash("x", 0f, "y", 0f, "z", 0, "Time", .6f, "ignoretimescale", true, "EaseType", "easeOutBounce"));
        iTween.ScaleTo(descriptionText.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", .6f, "ignoretimescale", true, "EaseType", "easeOutBounce", "delay", 1));

        Invoke("HideTutorial", 5f);
    }
    public void HideTutorial()
    {
        transform.gameObject.SetActive(false);
    }
}
