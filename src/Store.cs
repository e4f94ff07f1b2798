/*
 * Gives 10 coins for a completed video. It adds them to the saved playerCoins total, shows the new
 * total in coinsText when that is assigned, and opens a congratulations popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Store : MonoBehaviour
{
    #region Variables
    public Text coinsText;
    #endregion

    #region Unity Methods
    void Start ()
    {

    }
    #endregion

    #region Chartboost Methods

    public void userCompletedChartboostVideo ()
    {
        // A missing playerCoins key reads as 0, so the first reward stores 10.
        int coins = PlayerPrefs.GetInt("playerCoins");
        coins = coins + 10;
        PlayerPrefs.SetInt("playerCoins",coins);
        PlayerPrefs.Save();

        if (coinsText!=null)
        {
            coinsText.text = coins.ToString();
        }

        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Congratulations";
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "You have earned 10 coins!";



    }

    #endregion

}
