/*
 * A menu catalogue asset. The "Menu To ADD" fields are filled in the inspector, and the Add a Menu
 * button copies them into a new entry.
 */
using System.Collections.Generic;
using UnityEngine;
using NaughtyAttributes;

[CreateAssetMenu(fileName ="Menus", menuName ="Manager/Menus",order =1)]
public class MenusContainer : ScriptableObject
{
    public UIManager.Menus firstMenu;
    [BoxGroup("Menus")]
    public List<MenuItems> Menus;


    [BoxGroup("Menu To ADD")]
    public string menuName;
    [BoxGroup("Menu To ADD")]
    public GameObject MenuPrefab;
    [BoxGroup("Menu To ADD")]
    public UIManager.Menus menu;
    [BoxGroup("Menu To ADD")]
    public UIManager.Menus nextMenu;
    [BoxGroup("Menu To ADD")]
    public UIManager.Menus previosMenu;
    [BoxGroup("Menu To ADD")]
    public UIManager.Menus sharedMenu = UIManager.Menus.None;



    [Button("Add a Menu")]
    public void AddMenu()
    {
        MenuItems newMenu = new MenuItems();
        newMenu.menuName = menuName;
        newMenu.MenuPrefab = MenuPrefab;
        newMenu.menu = menu;
        newMenu.nextMenu = nextMenu;
        newMenu.previosMenu = previosMenu;
        newMenu.sharedMenu = sharedMenu;
        // The values are copied, so editing the staging fields later leaves this entry unchanged.
        // Nothing stops an entry being added twice, and Find lookups return the first match.
        Menus.Add(newMenu);
    }
}
/// <summary>
/// Serializable, so Unity stores each entry inside the asset's list.
/// </summary>
[System.Serializable]
public class MenuItems
{
    public string menuName;
    public GameObject MenuPrefab;
    public UIManager.Menus menu;
    public UIManager.Menus nextMenu;
    public UIManager.Menus previosMenu;
    /// <summary>
    /// None means the menu has no shared menu. UIManager then removes any shared menu that is
    /// showing.
    /// </summary>
    public UIManager.Menus sharedMenu = UIManager.Menus.None;
}
