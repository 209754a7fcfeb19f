/*
 * Handlers for menu buttons. They open a menu by name or by list index, or step back or forward
 * through UIManager. Opening by name can first rewrite the next and previous links on the shared
 * asset entry.
 */
using UnityEngine;

public class MenuEvents : MonoBehaviour
{
    /// <summary>
    /// Set from outside, but read only by this class.
    /// </summary>
    public string changeNext { private get; set; }
    public bool changePrevious { private get; set; }
   
   
    public void OpenMenu(string menu)
    {
        MenuItems m = UIManager.instance.allMenusAsset.Menus.Find(x => x.menuName == menu);

        if(m != null)
        {
            

			if(changeNext != string.Empty)
			{
				MenuItems findNextMenu = UIManager.instance.allMenusAsset.Menus.Find(x => x.menuName == changeNext);
                if(findNextMenu != null)
                {
					// Makes the found menu the next one in the shared asset entry, which changes it
					// for all later use.
					m.nextMenu = findNextMenu.menu;
                }
			}
			if (changePrevious)
			{
				// Stores the menu currently open as the target's previous menu on the shared asset
				// entry.
				m.previosMenu = UIManager.instance.currentMenu;
			}
			UIManager.instance.OpenMenu(m.menu, m.MenuPrefab);
        }
        else
        {
            Debug.Log("Could not find the Menu");
        }
    }
    public void OpenMenu(int menu)
    {
        Debug.LogError("menu: " + menu);
        // Uses the list index directly. Passing a null prefab makes UIManager find the prefab by
        // enum.
        UIManager.instance.OpenMenu(UIManager.instance.allMenusAsset.Menus[menu].menu, null);
       
    }
    public void BackButton()
    {
        UIManager.instance.PreviosMenu();

    }

    public void NextButton()
    {
        UIManager.instance.NextMenu();

    }
}
