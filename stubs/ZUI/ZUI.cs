// Stand-in for the ZUI menu plug-in (global namespace): a Menu is a component on a menu object;
// ZUIManager opens one menu at a time (shows it, hides the current one) and Back reopens the
// one before.
using System.Collections.Generic;
using UnityEngine;

public class Menu : MonoBehaviour { }

public class ZUIManager : MonoBehaviour
{
    public static ZUIManager Instance;

    Menu current;
    readonly Stack<Menu> history = new Stack<Menu>();

    void Awake() { Instance = this; }

    /// <summary>The menu last opened, else the first menu showing.</summary>
    Menu Current() => current != null ? current : FindObjectOfType<Menu>();

    public void OpenMenu(Menu menu)
    {
        Menu shown = Current();
        if (shown == menu) return;
        if (shown != null)
        {
            history.Push(shown);
            shown.gameObject.SetActive(false);
        }
        menu.gameObject.SetActive(true);
        current = menu;
    }

    public void Back()
    {
        if (history.Count == 0) return;
        Current()?.gameObject.SetActive(false);
        current = history.Pop();
        current.gameObject.SetActive(true);
    }
}
