using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The daily challenge's cash: each landed punch adds to it, and a won challenge pays it out
/// (QuickMatchEndMenuManager).
/// </summary>
public class CashScript : MonoBehaviour
{
    public static CashScript instance;
    public int cashValue;
    public int cashPerHit = 10;
    public Text cashLabel;

    void Awake()
    {
        instance = this;
        cashValue = 0;
        cashLabel.gameObject.SetActive(false);
    }

    public void enableNow()
    {
        cashValue += cashPerHit;
        cashLabel.gameObject.SetActive(true);
        cashLabel.text = "" + cashValue;
    }
}
