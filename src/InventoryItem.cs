/*
 * Inventory entry for a chosen combo. RemoveCombo takes one copy of comboNumber out of the
 * ComboSelectionMenuManager state. It lowers the shown count and the matching comboData counts,
 * drops entries that reach zero and leaves the tutorial if one is running. It then shows the
 * combo's button again, updates the remaining-combos label and selection, refunds coins and
 * notifies the manager. The entry's own GameObject is destroyed once its count reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InventoryItem : MonoBehaviour
{
    public Text name;
    public Text counts;

    public int comboNumber;

    public void RemoveCombo()
    {
        

        // With one or no combos selected, nothing is removed, so the last combo always stays.
        if (ComboSelectionMenuManager.instance.myCombos.Count <= 1)
            return;

        if (ComboSelectionMenuManager.instance.myCombos.Contains(comboNumber))
        {
            //find the index of the combos list

            int indexToBeDeleted =  ComboSelectionMenuManager.instance.inventoryItems.FindIndex(item => item.name == ("" + comboNumber));


            // The shown text holds the copy count; int.Parse throws if that text is not an
            // integer.
            int counters = int.Parse(counts.text);
            counters--;
            counts.text = "";
            counts.text = "" + counters;

            if(counters<=0)
            ComboSelectionMenuManager.instance.inventoryItems.RemoveAt(indexToBeDeleted);



            // Each comboData entry with this comboNumber loses one count and is dropped at zero or
            // below.
            for (int i = 0; i < ComboSelectionMenuManager.instance.comboData.Count; i++)
            {
                if (ComboSelectionMenuManager.instance.comboData[i].comboNumber == comboNumber)
                {
                    ComboSelectionMenuManager.instance.comboData[i].counts--;

                    if (ComboSelectionMenuManager.instance.comboData[i].counts <= 0)
                    {
                        ComboSelectionMenuManager.instance.comboData.RemoveAt(i);
                    }
                }
            }



            if (ComboSelectionMenuManager.state == ComboSelectionMenuManager.ComboMenuStates.Tutorial)
            {
                ComboSelectionMenuManager.instance.combosTutorialManager.GetComponent<ComboTutorialManager>().ExitTutorial();
            }


            //remove combo from my combos



            ComboSelectionMenuManager.instance.myCombos.Remove(comboNumber);
            ComboSelectionMenuManager.instance.combosList[comboNumber].gameObject.SetActive(true);



            ComboSelectionMenuManager.instance.inventoryRemainingCombos.text = "" + ComboSelectionMenuManager.instance.myCombos.Count + " / " + ComboSelectionMenuManager.instance.totalCombosAllowed;
            ComboSelectionMenuManager.instance.CheckIfCombosSelected();


            ComboSelectionMenuManager.instance.comboNumber = comboNumber;

             // comboNumber is used directly as an index into combosList, so it must be a valid
             // position there.
             ComboSelectionMenuManager.instance.MoveSelectionSpriteTo(ComboSelectionMenuManager.instance.combosList[ComboSelectionMenuManager.instance.comboNumber]);
           
            //add coins back
            int coins = PrefabsContainer.instance.gameConstants.getCoins();
            // A removal refunds what adding charged: one CombosPrice, none for the free combo 0.
            // For example, 500 coins with a price of 100 gives 600.
            if (comboNumber > 0)
                coins += PrefabsContainer.instance.gameConstants.CombosPrice;
            PrefabsContainer.instance.gameConstants.updateCoins(coins);

            ComboSelectionMenuManager.instance.RemovedCombo();

            // An entry whose count is still above zero stays, now showing the lowered number.
            if (counters <= 0)
                Destroy(gameObject);
        }
    }

    void OnEnable()
    {
       
    }
}
