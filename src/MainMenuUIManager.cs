/*
 * Drives the main menu UI by toggling GameObjects to switch between the main menu, level select
 * and car select panels, and plays a click sound that it looks up by name on most button handlers.
 * Lock state for levels and cars is read from PlayerPrefs integers. The keys are built from a
 * 1-based number, and 0 means unlocked. carCounter is the index of the car on show. The arrow
 * handlers change it, then HandleCarArrows and HandleLockedText refresh the UI from it. Picking an
 * unlocked level stores its number in PlayerPrefs and loads scene 1 asynchronously.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

#pragma warning disable 618

public class MainMenuUIManager : MonoBehaviour
{
    public GameObject mainMenu, SelectCar, LevelSelect;
    public GameObject mainCam;
    /// <summary>
    /// CheckLevelStatus indexes this array 0 to 14 for levels 1 to 15, so it needs at least 15
    /// entries.
    /// </summary>
    public GameObject[] missionStatus;
    [Header("Select Car Variables")]
    public GameObject[] cars;
    public GameObject selectCarNextArrow, selectCarPreviousArrow;
    /// <summary>
    /// This is a 0-based index into cars. The car PlayerPrefs keys use carCounter + 1.
    /// </summary>
    private int carCounter;
    public Text lockedText;
    public GameObject lockedTextContainer, nextButton, unlockButton;
    [Header("Select Level Variables")]
    public GameObject[] levelLocks;
    public GameObject[] levelText;

    void Start()
    {
        mainMenu.gameObject.SetActive(true);
    }

    void Update()
    {
        // The quit popup opens only while the main menu panel is active in the hierarchy.
        if (Input.GetKeyDown(KeyCode.Escape) && mainMenu.gameObject.activeInHierarchy)
        {
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().displayApplicationQuitPopup();
        }
    }

    public void playPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        mainMenu.gameObject.SetActive(false);
        LevelSelect.gameObject.SetActive(true);
    }

    public void moreAppsClicked()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
    }

    public void PrivacyPolicyClicked()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
    }

    public void rateUsClicked()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
    }

    public void CarBackButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        // Reloading scene 0 resets this component, including carCounter, instead of toggling
        // panels back.
        Application.LoadLevel(0);
    }

    public void LevelSelectBackButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        Application.LoadLevel(0);
    }

    public void levelSelected(int num)
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        // PlayerPrefs.GetInt returns 0 for a missing key, so a level with no stored flag counts as
        // unlocked. Flags other than 0 or 1 match neither branch, and nothing happens beyond the
        // sound.
        if (PlayerPrefs.GetInt("Level" + num + "Locked") == 0)
        {
            // The chosen level reaches the loaded scene only through this saved key.
            PlayerPrefs.SetInt("levelSelected", num);
            PlayerPrefs.Save();
            LevelSelect.gameObject.SetActive(false);
            SceneManager.LoadSceneAsync(1);
        }
        else if(PlayerPrefs.GetInt("Level" + num + "Locked") == 1)
        {
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Sorry";
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "Unlock this level by playing the previous levels first";
        }
    }

    public void CheckLevelStatus()
    {
        // For example, i = 3 reads "Level3Locked" and sets missionStatus[2].
        for(int i = 1; i <= 15; i++)
        {
            if (PlayerPrefs.GetInt("Level" + i + "Locked") == 0)
            {
                missionStatus[i - 1].gameObject.SetActive(false);
            }
            else
            {
                missionStatus[i - 1].gameObject.SetActive(true);
            }
        }
    }

    public void CarSelected()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        // This stores the 0-based carCounter, while the lock and price keys for the same car use
        // carCounter + 1.
        PlayerPrefs.SetInt("carSelected", carCounter);
        PlayerPrefs.Save();
        cars[carCounter].gameObject.SetActive(false);
        // Level lock icons are refreshed from PlayerPrefs after the choice is saved.
        CheckLevelLock();
    }

    public void SelectCarNextArrowPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        // The current car is hidden before the index moves so that only the newly selected car
        // stays active.
        cars[carCounter].gameObject.SetActive(false);
        carCounter += 1;
        cars[carCounter].gameObject.SetActive(true);
        HandleCarArrows();
        HandleLockedText();
    }

    public void SelectCarPreviousArrowPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        cars[carCounter].gameObject.SetActive(false);
        carCounter -= 1;
        cars[carCounter].gameObject.SetActive(true);
        HandleCarArrows();
        HandleLockedText();
    }

    void HandleLockedText()
    {
        // For example, carCounter 2 reads "car3Locked" and "car3Price".
        if (PlayerPrefs.GetInt("car" + (carCounter + 1) + "Locked") == 0)
        {
            lockedText.gameObject.SetActive(false);
            lockedTextContainer.gameObject.SetActive(false);
            nextButton.gameObject.SetActive(true);
            unlockButton.gameObject.SetActive(false);
        }
        else
        {
            lockedText.gameObject.SetActive(true);
            lockedTextContainer.gameObject.SetActive(true);
            nextButton.gameObject.SetActive(false);
            unlockButton.gameObject.SetActive(true);
        }

        // The label text is rewritten in both branches, even when it is hidden.
        lockedText.text = "UNLOCK THIS CAR FOR " + PlayerPrefs.GetInt("car" + (carCounter + 1) + "Price") + " COINS";
    }

    public void HandleCarArrows()
    {
        // Index 0 hides the previous arrow, 1 to 5 shows both, and 6 hides the next arrow. Any
        // other value leaves the arrows as they were.
        if (carCounter == 0)
        {
            selectCarNextArrow.gameObject.SetActive(true);
            selectCarPreviousArrow.gameObject.SetActive(false);           
        }
        else if (carCounter >= 1 && carCounter <= 5)
        {
            selectCarNextArrow.gameObject.SetActive(true);
            selectCarPreviousArrow.gameObject.SetActive(true);
        }
        else if(carCounter == 6)
        {
            selectCarNextArrow.gameObject.SetActive(false);
            selectCarPreviousArrow.gameObject.SetActive(true);
        }
    }


    void CheckLevelLock()
    {
        // levelLocks and levelText are paired by index, and i = 0 maps to "Level1Locked".
        // levelText must be at least as long as levelLocks.
        for(int i = 0; i < levelLocks.Length; i++)
        {
            if(PlayerPrefs.GetInt("Level" + (i + 1) + "Locked") == 0)
            {
                levelLocks[i].gameObject.SetActive(false);
                levelText[i].gameObject.SetActive(true);
            }
            else
            {
                levelLocks[i].gameObject.SetActive(true);
                levelText[i].gameObject.SetActive(false);
            }
        }
    }



    public void carSelected(int num)
    {
        // num goes straight into the key and the stored value with no offset. Any nonzero flag
        // shows the popup.
        if (PlayerPrefs.GetInt("car" + num + "Locked") == 0)
        {
            PlayerPrefs.SetInt("carSelected", num);
            PlayerPrefs.Save();
        }
        else
        {
            // The popup is shown first, then its heading and message are set on the PopUpManager
            // found again by name.
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Sorry";
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "This bike is locked. Please buy this bike";
        }
    }
}
