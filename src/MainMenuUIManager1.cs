/*
 * Runs the menu flow from the main menu to level select, then car select, then an asynchronous
 * load of scene 1. The chosen level and car are saved to PlayerPrefs under levelSelected and
 * carSelected. A level counts as unlocked when its saved Level{n}Locked value is 0. carCounter is
 * the state shared by the car-screen handlers and sets which preview car is shown. Each button
 * plays a sound through the SoundManager object, and several screens trigger interstitial ads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuUIManager1 : MonoBehaviour
{

    #region Variables

    // canvas
    [Header ("Canvas Objects")]
    public GameObject mainMenu;
    public GameObject selectCar;
    public GameObject selectLevel;
    public GameObject mainCam;
    public Text playerCoins;

    // level selection
    [Header ("Select Level Variables")]
    public GameObject[] levelLocks;
    public GameObject[] levelText;

    // car selection
    [Header ("Select Car Variables")]
    public GameObject[] cars;
    public GameObject selectCarNextArrow;
    public GameObject selectCarPreviousArrow;
    /// <summary>
    /// Stays between 0 and 4 only because HandleCarArrows hides the arrow that would step out of
    /// range, so cars needs at least five entries. It is not reset when leaving the car screen.
    /// </summary>
    private int carCounter = 0;

    // locked pop up
    public Text lockedText;
    public GameObject lockedTextContainer;
    public GameObject nextButton;
    public GameObject unlockButton;
    #endregion

    #region Unity Methods
    void Start ()
    {
        mainMenu.gameObject.SetActive(true);
        FindObjectOfType<AdsInAppManager>().showBannerAd();
    }

    private void Update ()
    {
        // Escape only reacts while the main menu panel is active; other panels ignore it here.
        if (mainMenu.activeInHierarchy == true && Input.GetKeyDown(KeyCode.Escape))
        {
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().displayApplicationQuitPopup();
            FindObjectOfType<AdsInAppManager>().ShowIntersitialAds();
        }
    }

    #endregion

    #region Public Methods

    public void PlayPressed ()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        mainMenu.gameObject.SetActive(false);
        selectLevel.gameObject.SetActive(true);
        // Refreshes the lock icons from PlayerPrefs each time the level screen opens, so newly
        // unlocked levels appear.
        CheckLevelLock();
        // Sets the arrows for the current carCounter before the car screen is first shown.
        HandleCarArrows();
    }



    public void MoreGamesPressed ()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        FindObjectOfType<AdsInAppManager>().showMoreApps();
    }

    public void RateUsPressed ()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        FindObjectOfType<AdsInAppManager>().showRateUs();
    }

    public void PrivacyPolicyPressed ()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        FindObjectOfType<AdsInAppManager>().PrivacyPolicyButtonPressed();
    }

    public void CarSelected ()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        // Stores the index before the async scene load starts, so the next scene can read it.
        PlayerPrefs.SetInt("carSelected",carCounter);
        PlayerPrefs.Save();
        cars[carCounter].gameObject.SetActive(false);
        SceneManager.LoadSceneAsync(1);
        FindObjectOfType<AdsInAppManager>().ShowIntersitialAds();
    }

    public void SelectCarBackPressed ()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        Debug.Log("sss");
        // Hides only the preview model; carCounter is kept, so the same car reappears on return.
        cars[carCounter].gameObject.SetActive(false);
        selectCar.gameObject.SetActive(false);
        selectLevel.gameObject.SetActive(true);
        CheckLevelLock();
        FindObjectOfType<AdsInAppManager>().ShowIntersitialAds();
    }

    public void SelectCarNextArrowPressed ()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        cars[carCounter].gameObject.SetActive(false);
        // There is no bounds check here; the Next arrow is hidden at index 4 to keep this in
        // range.
        carCounter++;
        cars[carCounter].gameObject.SetActive(true);
        HandleCarArrows();
    }

    public void SelectCarPreviousArrowPressed ()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        cars[carCounter].gameObject.SetActive(false);
        carCounter--;
        cars[carCounter].gameObject.SetActive(true);
        HandleCarArrows();
    }

    public void HandleCarArrows ()
    {
        // For example, a counter of 0 shows only Next, 1 to 3 show both arrows, and 4 shows only
        // Previous. Any other value leaves the arrows unchanged.
        if (carCounter==0)
        {
            selectCarNextArrow.gameObject.SetActive(true);
            selectCarPreviousArrow.gameObject.SetActive(false);
        }
        else if (carCounter>=1&&carCounter<=3)
        {
            selectCarNextArrow.gameObject.SetActive(true);
            selectCarPreviousArrow.gameObject.SetActive(true);
        }
        else if (carCounter==4)
        {
            selectCarNextArrow.gameObject.SetActive(false);
            selectCarPreviousArrow.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// num is the 1-based level number, so num 3 reads Level3Locked. A key that was never saved
    /// returns 0, so that level counts as unlocked.
    /// </summary>
    public void LevelSelected (int num)
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        if (PlayerPrefs.GetInt("Level"+num+"Locked")==0)
        {
            PlayerPrefs.SetInt("levelSelected",num);
            PlayerPrefs.Save();
            selectLevel.SetActive(false);
            selectCar.SetActive(true);
            cars[carCounter].gameObject.SetActive(true);
        }
        else
        {
            // The heading and message are written after the popup is displayed, replacing whatever
            // text it had.
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Sorry";
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "This level is locked. Please complete previous levels to unlock this level";
        }
    }

    public void SelectLevelBackPressed ()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        selectLevel.SetActive(false);
        mainMenu.SetActive(true);
        FindObjectOfType<AdsInAppManager>().ShowIntersitialAds();
    }

    private void CheckLevelLock ()
    {
        // levelLocks and levelText are parallel arrays. Index i stands for level i+1, so levelText
        // must be at least as long as levelLocks.
        for (int i=0; i<levelLocks.Length; i++)
        {
            if (PlayerPrefs.GetInt("Level"+(i+1)+"Locked")==0)
            {
                levelLocks[i].gameObject.SetActive(false);
                levelText[i].gameObject.SetActive(true);
                Debug.Log("ASSAA");
            }
            else
            {
                levelLocks[i].gameObject.SetActive(true);
                levelText[i].gameObject.SetActive(false);
                Debug.Log("WWEW");
            }
        }
    }
    #endregion
}
