using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the message popup and the quit popup; callers set the heading and message texts.
/// </summary>
public class PopUpManager : MonoBehaviour
{
    public GameObject popUpPanel;
    public GameObject quitPopUpPanel;
    public Text popUpHeadingText;
    public Text popUpMessageText;

    public void DisplayPopUp()
    {
        popUpPanel.SetActive(true);
    }

    public void displayApplicationQuitPopup()
    {
        quitPopUpPanel.SetActive(true);
    }
}
