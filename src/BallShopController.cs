/*
 * Drives a ball shop screen: on start it writes the coin value into a UI text, keeps the selected
 * ball number in a static field, and leaves the screen by instantiating a prefab from Resources
 * and destroying this object's whole root hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallShopController : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance and any caller share one value, which starts at 0.
    /// </summary>
    public static int BallNumber;
    private float coins;
    public Text coinsText;
    public Text[] TextOfBall;
    public Transform RequireCoinsPanel;
    public Text RequireCoinsPanel_Text;

    private void Start()
    {
        ShowCoins();
    }

    private void ShowCoins()
    {
        coinsText.text = coins.ToString();
        for (int i = 0; i < TextOfBall.Length; i++)
        {
        }
    }

    public void SelectBall(int b)
    {

    }

    public static int WhichBallIsSelected()
    {
        return BallNumber;
    }

    public void goBack()
    {
        // The next screen is instantiated first, then this object's root and all its children are
        // removed.
        Instantiate(Resources.Load("Menus/CanvasStore"));
        Destroy(transform.root.gameObject);
    }

    public void StartButtonClicked()
    {
        Instantiate(Resources.Load("Menus/LevelMap"));
        Destroy(transform.root.gameObject);
    }

    public void OpenRequireCoinsPanel(int Ball)
    {
        RequireCoinsPanel.gameObject.SetActive(true);
    }

    public void HideRequireCoinsPanel()
    {
        RequireCoinsPanel.gameObject.SetActive(false);
    }
}
