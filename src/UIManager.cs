using UnityEngine;

/// <summary>
/// Keeps one live menu object plus the one before it so back and forward moves can reuse an
/// existing instance.
/// </summary>
public class UIManager : MonoBehaviour
{

    public Menus currentMenu;
    public MenusContainer allMenusAsset;
    
    [Space(10f)]
    [Tooltip("Should we change previos menu to the one we are opening from ?")]
    public bool changePreviosGlobally = false;

    private GameObject currMenuObj;
    private GameObject instantiatedMenu;
    private GameObject previosMenu;
    private GameObject sharedMenu;
    private GameObject alertMenu;

    public static UIManager instance;
    
    void Awake()
    {
        // A second UIManager keeps the first as instance but still builds its own first menu
        // below.
        if (instance == null)
        {
            instance = this;
        }
        currentMenu = allMenusAsset.firstMenu;
        currMenuObj = GetMenu(currentMenu);
        
        if (currMenuObj == null)
        {
            Debug.LogError("Could not find the menu : " + currentMenu);
            return;
        }
        instantiatedMenu = GameObject.Instantiate(currMenuObj);

        InstantiateSharedMenu(currentMenu);
    }


    /// <summary>
    /// Create a new game object for the shared menu that should stay across the app
    /// </summary>
    /// <param name="forMenu"></param> menu to get the shared menu for 
    private void InstantiateSharedMenu(Menus forMenu)
    {
        Menus sharedMenuFound = GetSharedMenu(forMenu);
        if(sharedMenuFound == Menus.None)
        {
            if(sharedMenu != null)
            {
                Destroy(sharedMenu);
            }
            return;
        }
        GameObject sharedMenuPrefab = GetMenu(sharedMenuFound);
        if (sharedMenuPrefab == null)
        {
            Debug.LogError("Could not find the menu : " + sharedMenuFound);
            return;
        }
        if(sharedMenu != null)
        {
            // Compares an instance name with a prefab name; Unity adds "(Clone)" to instance
            // names, so these differ and the shared menu is rebuilt.
            if (sharedMenu.name == sharedMenuPrefab.name)
            { 
                //to avoid destroying it and creating new one if we are using the same menu
                return;
            }
            else
            {
                Destroy(sharedMenu);
            }
        }
       
        sharedMenu = GameObject.Instantiate(sharedMenuPrefab);
    }



    /// <summary>
    /// Found the prefab that has that menu type
    /// </summary>
    /// <param name="menuToFind">the menu to find</param>
    /// <returns>GameObject or null if not found</returns>
    GameObject GetMenu(Menus menuToFind)
    {
        // Returns the first entry whose enum matches; later entries with the same enum are never
        // used.
        MenuItems item = allMenusAsset.Menus.Find(menuFind => menuFind.menu == menuToFind);
        if (item == null)
        {
            Debug.LogError("Could not find Menu : " + menuToFind);
            return null;
        }
        GameObject itemPref = item.MenuPrefab;
        
        if (itemPref == null)
        {
            Debug.LogError("Could not find Menu : " + menuToFind);
           
        }
        return itemPref;
    }

    /// <summary>
    /// Found the shared menu if there is one
    /// </summary>
    /// <param name="menuToFind">the menu to find the shared menu to if there is</param>
    /// <returns>Menu enum or Menus.None if not found</returns>
    Menus GetSharedMenu(Menus menuToFind)
    {
        MenuItems item = allMenusAsset.Menus.Find(menuFind => menuFind.menu == menuToFind);
        if (item == null)
        {
            Debug.LogError("Could not find Menu : " + menuToFind);
            return Menus.None;
        }
        return item.sharedMenu;
    }


    /// <summary>
    /// Opens the next menu that is assigned to current menu
    /// Destroy the previos menu if There is any
    /// </summary>
    public void NextMenu()
    {
        // Throws if currentMenu has no entry in the asset, since Find returns null.
        Menus nextMenu = allMenusAsset.Menus.Find(menuFind => menuFind.menu == currentMenu).nextMenu;
        GameObject itemPref = GetMenu(nextMenu);
        
        // If the held previous menu is a live instance of the target, it is reused in place of a
        // new copy.
        if (previosMenu != null && itemPref != null && previosMenu.name.Contains(itemPref.name) && previosMenu.activeInHierarchy  )
        {
            Destroy(instantiatedMenu);
            instantiatedMenu = previosMenu;
            currentMenu = nextMenu;
            InstantiateSharedMenu(currentMenu);
            return;
        }
        if (previosMenu != null)
        {
            Destroy(previosMenu);
        }
        // The current instance is kept as previous and then destroyed below, so only the new
        // instance stays alive.
        previosMenu = instantiatedMenu;
        if (itemPref == null)
        {
            Debug.LogError("Could not find the menu : " + nextMenu);
            return;
        }
       
        if (changePreviosGlobally)
        {
            // Rewrites the shared asset, so the back link changes for every later visit.
            allMenusAsset.Menus.Find(menuFind => menuFind.menu == nextMenu).previosMenu = currentMenu;
        }

        currentMenu = nextMenu;
        UnityEngine.Object.Destroy(previosMenu);
        instantiatedMenu = GameObject.Instantiate(itemPref);
        InstantiateSharedMenu(currentMenu);

    }

    /// <summary>
    /// Open the previos menu that is assigned to current menu
    /// Destroy the previos menu if There is any
    /// </summary>
    public void PreviosMenu()
    {
        Menus previosMenu = allMenusAsset.Menus.Find(menuFind => menuFind.menu == currentMenu).previosMenu;
        GameObject itemPref = GetMenu(previosMenu);

        // Same reuse rule as NextMenu: a live matching previous instance replaces the current one.
        if (this.previosMenu != null && itemPref != null && this.previosMenu.name.Contains(itemPref.name) && this.previosMenu.activeInHierarchy)
        {
            Destroy(instantiatedMenu);
            instantiatedMenu = this.previosMenu;
            currentMenu = previosMenu;
            InstantiateSharedMenu(currentMenu);
            return;
        }

        if (this.previosMenu != null)
        {
            Destroy(this.previosMenu);
        }

        if (itemPref == null)
        {
            Debug.LogError("Could not find the menu : " + previosMenu);
            return;
        }


        this.previosMenu = instantiatedMenu;
        currentMenu = previosMenu;
        // Destroys the menu being left; this.previosMenu then refers to a destroyed object.
        UnityEngine.Object.Destroy(this.previosMenu);
        instantiatedMenu = GameObject.Instantiate(itemPref);

        InstantiateSharedMenu(currentMenu);

    }

    /// <summary>
    /// Open the menu enum passed 
    /// </summary>
    /// <param name="openMyMenu">menu you want to open</param>
    /// <param name="menuPrefab">your menu you want to open</param>
    /// <param name="destroyPrevious">do you want to destroy the previos menu</param>
    public void OpenMenu(Menus openMyMenu, GameObject menuPrefab = null, bool destroyPrevious = true)
    {
        GameObject itemPref = menuPrefab;

        // An explicit prefab wins over the asset lookup.
        if (menuPrefab == null)
        {
            itemPref = GetMenu(openMyMenu);
        }
        else
        {
            itemPref = menuPrefab;
        }

        if (previosMenu != null && itemPref != null && previosMenu.name.Contains(itemPref.name) && previosMenu.activeInHierarchy)
        {
            Destroy(instantiatedMenu);
            instantiatedMenu = previosMenu;
            currentMenu = openMyMenu;
            InstantiateSharedMenu(openMyMenu);
            return;
        }

        if(itemPref == null)
        {
            Debug.LogError("Could not find the menu : "+ openMyMenu);
            return;
        }

        if (changePreviosGlobally)
        {
            allMenusAsset.Menus.Find(menuFind => menuFind.menu == openMyMenu).previosMenu = currentMenu;
        }

        // A previous menu kept alive by an earlier open goes now, unless a reuse made it the current one.
        if (previosMenu != null && previosMenu != instantiatedMenu)
        {
            Destroy(previosMenu);
        }
        previosMenu = instantiatedMenu;
        currentMenu = openMyMenu;
        instantiatedMenu = GameObject.Instantiate(itemPref);
        // With destroyPrevious false the old menu stays alive under the new one and is kept as
        // previous.
        if (destroyPrevious) {
            UnityEngine.Object.Destroy(previosMenu);
        }

        InstantiateSharedMenu(openMyMenu);
    }

    /// <summary>
    /// Instantiate a new alert meny with that build in prefab
    /// </summary>
    /// <param name="title">The alert menu Title</param>
    /// <param name="body">The alert menu information</param>
    /// <param name="useOkButton">should provided by the prefab</param>
    /// <param name="useAdButton">should provided by the prefab</param>
    /// <param name="shouldOpenNew">should we destroy current one if there is any</param>
    /// <param name="alertMenuFor"> THe Alert Menu Container can hold different menus to show for eg: RateUs, RemoveAd, AlertMenu</param>
    /// <param name="okCallBack"> A callback when the ok button is cliked</param>
    /// <param name="closeCallBack">A callback when the cancel  button is cliked</param>
   public void OpenAlertMenu(string title, string body, bool useOkButton = true, bool useAdButton = true, bool shouldOpenNew = false, AlertMenuListener.AlertStatus alertMenuFor = AlertMenuListener.AlertStatus.alertMenu, System.Action okCallBack = null, System.Action closeCallBack = null)
    {
        GameObject itemPref = GetMenu(Menus.AlertMenu);

        if (itemPref == null)
        {
            Debug.LogError("Could not find the Alert Menu ");
            return;
        }
        // Replace mode destroys any open alert; otherwise an open alert blocks the new one, which
        // is dropped silently.
        if (shouldOpenNew)
        {
            if (alertMenu != null)
            {
                Destroy(alertMenu);
            }
        }
        else
        {
            if(alertMenu != null)
            {
                return;
            }
        }

        GameObject aMenu = Instantiate(itemPref);
        AlertMenuListener listener = aMenu.GetComponent<AlertMenuListener>();
        listener.ShowTexts(title, body);
        listener.okEvent = okCallBack;
        listener.cancelEvent = closeCallBack;
        // Must be set before ShowButtons, which reads it.
        listener.alertStatus = alertMenuFor;
        listener.ShowButtons(useOkButton, useAdButton);

        alertMenu = aMenu;
    }
    public enum Menus
    {
        Main_Menu,
		Episode_Menu,
        Player_Selection,
		Clashmode_Menu,
		Level_Selection,
		Versus_Menu,
        Pause,
        Settings,
        Level_Complete,
        AlertMenu,
        Header,
		None,
        Rumble_Menu
	}
}
