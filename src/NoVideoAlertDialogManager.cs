/*
 * Shows a message dialog: callers set the static text before instantiating it, Start copies that
 * text once, and OK destroys the root.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class NoVideoAlertDialogManager : MonoBehaviour
{
    public static string descriptionText;
    public Text description;
    void Start()
    {
        description.text = descriptionText;
    }

    void Update()
    {

    }

    public void okButtonClicked()
    {
        Destroy(this.transform.root.gameObject);
    }
}
