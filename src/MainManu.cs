/*
 * Drives the menu scene: main, settings, quit, gun selection and level selection panels, plus a
 * carousel of guns that can be bought. Unlock state lives in PlayerPrefs. LevelsCompleted, raised
 * by GameManager, enables level buttons, and the keys Gun2 to Gun6 mark owned guns. Choosing a
 * level stores it in the static currentLevel and loads scene 2, where GameManager reads it. The
 * Sound key written here is read by GameManager when the gameplay scene wakes.
 */
using UnityEngine.Advertisements;

using UnityEngine;
using UnityEngine.UI;

public class MainManu : MonoBehaviour
{
    #region Variables
    public Button[] LevelsButton;
    public GameObject LevalSelectionPanal, MainPanal, QuitPanal, SettingPanal, LodingPanal, GunSelectionPanal;
    public GameObject soundon, soundoff;

    #endregion
    #region GunVariables
    public GameObject[] Guns;

    /// <summary>
    /// Index of the gun shown in the carousel. BuyGun uses it, and Price follows it at 500 per
    /// step.
    /// </summary>
    public int GunActive;

    int Price;
    int Coins;
    public Text GunPrice;
    public Text TotalCoins;

    public GameObject NextBtn;

    public GameObject Lock;

    public GameObject BuyBtn;

    /// <summary>
    /// Static carousel index. Update maps index k to the PlayerPrefs key Gun{k+1}, and index 0
    /// needs no key.
    /// </summary>
    public static int SelectedGun;
    #endregion

    void Start ()
    {

        // 500 coins are added each time Start runs, so every return to this scene grants them
        // again.
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") +500);
        SelectedGun = 0;
        if (!PlayerPrefs.HasKey("LevelsCompleted"))
            PlayerPrefs.SetInt("LevelsCompleted", 0);
        // Button i is enabled when LevelsCompleted is at least i; with 2 stored, buttons 0 to 2
        // are open.
        for (int i = 0; i < LevelsButton.Length; i++)
        {
            if (PlayerPrefs.GetInt("LevelsCompleted") >= i)
                LevelsButton[i].interactable = true;
            else
                LevelsButton[i].interactable = false;
        }
        // Price and GunValue restart at 0, matching the first gun, which costs nothing.
        Price = 0;
        PlayerPrefs.SetInt("GunValue", Price);

       
        AdsManager.Instance.ShowBannerAtTop();
        // SelectedGun was just set to 0, so this branch always runs here and shows the first gun
        // as usable.
        if (SelectedGun == 0)
        {
            NextBtn.SetActive(true);
            Lock.SetActive(false);
            GunPrice.gameObject.SetActive(false);
            BuyBtn.SetActive(false);
        }




    }
    /// <summary>
    /// Rebuilds the lock, price and buy controls every frame from the selected index and its owned
    /// flag, so a purchase in BuyGun shows on the next frame with no further call.
    /// </summary>
    void Update()
    {

        GunPrice.text = PlayerPrefs.GetInt("GunValue").ToString();
        TotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();

        // The first-gun branch acts only while Lock is showing, since otherwise its controls are
        // already in the usable state.
        if (SelectedGun == 0 && Lock.activeSelf)
        {
            NextBtn.SetActive(true);
            Lock.SetActive(false);
            GunPrice.gameObject.SetActive(false);
            BuyBtn.SetActive(false);
        }
        else if (SelectedGun == 1)
        {

            if (PlayerPrefs.GetInt("Gun2") != 1)
            {
                NextBtn.SetActive(false);
                Lock.SetActive(true);
                GunPrice.gameObject.SetActive(true);
                BuyBtn.SetActive(true);
            }
            else
            {
                NextBtn.SetActive(true);
                Lock.SetActive(false);
                GunPrice.gameObject.SetActive(false);
                BuyBtn.SetActive(false);
            }

        }
        else if (SelectedGun == 2)
        {

            if (PlayerPrefs.GetInt("Gun3") != 1)
            {
                NextBtn.SetActive(false);
                Lock.SetActive(true);
                GunPrice.gameObject.SetActive(true);
                BuyBtn.SetActive(true);
            }
            else
            {
                NextBtn.SetActive(true);
                Lock.SetActive(false);
                GunPrice.gameObject.SetActive(false);
                BuyBtn.SetActive(false);
            }

        }
        else if (SelectedGun == 3)
        {

            if (PlayerPrefs.GetInt("Gun4") != 1)
            {
                NextBtn.SetActive(false);
                Lock.SetActive(true);
                GunPrice.gameObject.SetActive(true);
                BuyBtn.SetActive(true);
            }
            else
            {
                NextBtn.SetActive(true);
                Lock.SetActive(false);
                GunPrice.gameObject.SetActive(false);
                BuyBtn.SetActive(false);
            }

        }

        else if (SelectedGun == 4)
        {

            if (PlayerPrefs.GetInt("Gun5") != 1)
            {
                NextBtn.SetActive(false);
                Lock.SetActive(true);
                GunPrice.gameObject.SetActive(true);
                BuyBtn.SetActive(true);
            }
            else
            {
                NextBtn.SetActive(true);
                Lock.SetActive(false);
                GunPrice.gameObject.SetActive(false);
                BuyBtn.SetActive(false);
            }

        }
        else if (SelectedGun == 5)
        {

            if (PlayerPrefs.GetInt("Gun6") != 1)
            {
                NextBtn.SetActive(false);
                Lock.SetActive(true);
                GunPrice.gameObject.SetActive(true);
                BuyBtn.SetActive(true);
            }
            else
            {
                NextBtn.SetActive(true);
                Lock.SetActive(false);
                GunPrice.gameObject.SetActive(false);
                BuyBtn.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Spends Price only if the stored total covers it, then marks the shown gun as owned. For
    /// example, GunActive 3 costs 1500 and sets Gun4. With GunActive 0 the price is 0 and no key is
    /// written.
    /// </summary>
    public void BuyGun()
    {

       

        if (PlayerPrefs.GetInt("TotalCoins") >= Price)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - Price);

            if (GunActive == 1)
            {
                PlayerPrefs.SetInt("Gun2", 1);
            }
            else if (GunActive == 2)
            {
                PlayerPrefs.SetInt("Gun3", 1);
            }
            else if (GunActive == 3)
            {
                PlayerPrefs.SetInt("Gun4", 1);
            }
            else if (GunActive == 4)
            {
                PlayerPrefs.SetInt("Gun5", 1);
            }
            else if (GunActive == 5)
            {
                PlayerPrefs.SetInt("Gun6", 1);
            }

        }
     
    }

    #region GunSelection
    /// <summary>
    /// Expects exactly one gun to be active. Prev scans down from the last gun and moves the first
    /// active one back a step; the loop ends at index 1, so gun 0 stays put. Next scans up and
    /// never moves past the last gun. Price is recomputed from the new index; for example, moving
    /// to gun 2 gives 1000.
    /// </summary>
    public void GunSelectBtn(string Pid)
    {
        if (Pid == "Prev")
        {
           
                for (int i = (Guns.Length - 1); i > 0; i--)
            {
                if (Guns[i].activeSelf && i != 0)
                {

                    

                    Guns[i].SetActive(false);
                    Guns[i - 1].SetActive(true);
                    GunActive = i - 1;
                    SelectedGun = i - 1;
                    Price = 500 * GunActive;


                    break;
                }
            }
        }
       
      
        else if (Pid == "Next")
        {
            for (int i = 0; i < Guns.Length; i++)
            {
               
                if (Guns[i].activeSelf && i != (Guns.Length - 1))
                {
                   
                   
                    Guns[i].SetActive(false);
                    Guns[i + 1].SetActive(true);
                    SelectedGun = i + 1;
                    GunActive = i +1 ;
                   
                   
                    Price = 500 * GunActive;

                  


                    break;
                }
            }
        }

        // GunValue, which Update shows as the price text, changes only while the gun panel is
        // open.
        if (GunSelectionPanal.activeSelf)
        {
            PlayerPrefs.SetInt("GunValue", Price);
        }
    }
    #endregion


    #region LevelSelection
    /// <summary>
    /// Static, so the value survives the scene load and GameManager reads it in Start.
    /// </summary>
    public static int currentLevel = 0;

    /// <summary>
    /// currentLevel is set before the load so the gameplay scene starts on the chosen level.
    /// </summary>
    public void levelselection(int levelopen)
    {
        LodingPanal.SetActive(true);
        currentLevel = levelopen;
        Application.LoadLevel(2);
       AdsManager.Instance.ShowSmartBannerAtTop();
        Invoke("Loading", 4);
    }
    #endregion

    #region Button
    public void Play()
    {
        if (MainPanal.activeSelf)
        {
            MainPanal.SetActive(false);
            GunSelectionPanal.SetActive(true);
            AdsManager.Instance.ShowSmartBannerAtTop();
            AdsManager.Instance.ShowInterstitial();
        }
    }
    public void Quit()
    {
        QuitPanal.SetActive(true);
        AdsManager.Instance.ShowSmartBannerAtTop();
        AdsManager.Instance.ShowInterstitial();
    }
    public void Setting()
    {
        SettingPanal.SetActive(true);
        MainPanal.SetActive(false);


        AdsManager.Instance.ShowSmartBannerAtTop();
    }
    public void RateUSButten()
    {


        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.huntinggame");
    }
    public void MoreButten()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=SampleDeveloper");
    }
    public void PrivacyButten()
    {
        Application.OpenURL("http://developer-site.example/p/privacy-policy-for-users.html");
    }
    public void HomeButten()
    {
        MainPanal.SetActive(true);
        QuitPanal.SetActive(false);
        SettingPanal.SetActive(false);
        LevalSelectionPanal.SetActive(false);
    }
    public void YesButten()
    {
        Application.Quit();
        QuitPanal.SetActive(false);
    }
    public void NoButten()
    {
        QuitPanal.SetActive(false);
        MainPanal.SetActive(true);
        AdsManager.Instance.ShowBannerAtTop();
        
    }
    /// <summary>
    /// Panels are checked in this order and only the first active one is handled, so one press
    /// moves back a single step.
    /// </summary>
    public void BackButten()
    {
      if (LevalSelectionPanal.activeSelf)
        {

            LevalSelectionPanal.SetActive(false);
            GunSelectionPanal.SetActive(true);
            AdsManager.Instance.ShowSmartBannerAtTop();
        }


        else if (MainPanal.activeSelf)
        {
            MainPanal.SetActive(false);
            QuitPanal.SetActive(true);
            AdsManager.Instance.ShowSmartBannerAtTop();
        }
        else if (SettingPanal.activeSelf)
        {
            SettingPanal.SetActive(false);
            MainPanal.SetActive(true);
            AdsManager.Instance.ShowBannerAtTop();
        }
        else if (GunSelectionPanal.activeSelf)
        {
            GunSelectionPanal.SetActive(false);
            MainPanal.SetActive(true);
            AdsManager.Instance.ShowBannerAtTop();
        }
    }
    #endregion
    void Loading()
    {
        LodingPanal.SetActive(false);
    }
    public void NextButten()
    {
        if (GunSelectionPanal.activeSelf)
        {
            GunSelectionPanal.SetActive(false);
            LevalSelectionPanal.SetActive(true);
            AdsManager.Instance.ShowInterstitial();
        }

    }

    #region Reward
    /// <summary>
    /// Clears the double-reward flag that GameManager's RewAdMob sets.
    /// </summary>
    public void RewAdMob()
    {
        RewardedVideo_Admob.Instance.Reward_Video_Show();
        GameManager.Rewardx2 = false;
    }
    #endregion

    #region Sound on and off

    /// <summary>
    /// Stores 1, which GameManager's SoundManager treats as muting every source. The button swap
    /// happens only if the on button was showing.
    /// </summary>
    public void soundOn()
    {
        PlayerPrefs.SetInt("Sound", 1);
        if (soundon.activeSelf)
        {
            soundon.SetActive(false);
            soundoff.SetActive(true);
        }
    }
    /// <summary>
    /// Stores 0, which SoundManager treats as unmuting every source in the next gameplay scene.
    /// </summary>
    public void soundOff()
    {
        PlayerPrefs.SetInt("Sound", 0);
        if (soundoff.activeSelf)
        {
            soundoff.SetActive(false);
            soundon.SetActive(true);
        }
    }
    #endregion


    
}
