/*
 * Runs one hunting level in the gameplay scene. Start reads the static level index chosen in the
 * menu, activates only that level's enemy group, records its children as attackers and sets the
 * kill target. Each frame, Update counts the timer down, prunes the attacker list, and checks
 * health, time and kills against per-level rules. A single latch, once, lets only the first
 * outcome schedule its panel after a delay, and the fail and complete panels each refuse to open
 * over the other. Progress and coins are stored in PlayerPrefs so the menu can unlock levels and
 * show totals.
 */
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    #region Variables
    public GameObject LevelParent;
    public GameObject Level;
    /// <summary>
    /// Enemies the attack command reaches. Start fills it from the active level group, and Update
    /// drops duplicates and destroyed entries every frame.
    /// </summary>
    public List<GameObject> AttackAnimal = new List<GameObject>();
    public GameObject CompletPanal, FailPanal, PusePanal, NoticPanal,NoticPanal1,NoticPanal2,NoticPanal3;
    /// <summary>
    /// Assigned only in Start, so it is null until this component's Start has run.
    /// </summary>
    public static GameManager instance;
    public Slider HealthBar;
    /// <summary>
    /// Minutes and Seconds hold the whole-number parts of TimeLeft for the timer text.
    /// </summary>
    private float Minutes;
    private float Seconds;
    public Text Timer;
    /// <summary>
    /// Seconds remaining; the countdown advances only while this is above 1.
    /// </summary>
    public float TimeLeft;
    public List<AudioSource> RFPSAS = new List<AudioSource>();
    public Text AnimalCountText;
    /// <summary>
    /// Kills so far. Completion compares this with AnimalKill for exact equality, not "at least".
    /// </summary>
    public int DieCount;
    /// <summary>
    /// Kill target for the current level, set by LevelAnmil. It stays 0 for a level index that
    /// LevelAnmil does not list.
    /// </summary>
    public int AnimalKill;
    /// <summary>
    /// One enemy group per level, indexed by MainManu.currentLevel.
    /// </summary>
    public GameObject[] LevelsEnemy;

    /// <summary>
    /// Shared latch: the first of failure or completion clears it, which stops any later outcome
    /// from scheduling a panel or paying coins again.
    /// </summary>
    private bool once;
    
    private bool Notic;
    
    /// <summary>
    /// True until the first Update, which starts the spawn schedule exactly once.
    /// </summary>
    private bool genrate;

    /// <summary>
    /// While true, levels 1, 2, 6 and 9 reopen their notice panel and nearly freeze time on every
    /// frame; NoticeForLevels clears it.
    /// </summary>
    private bool noticepanalbol;

    public Text Coins;
    /// <summary>
    /// Coins earned this level. It starts at 0, so the single award adds exactly 300 to the stored
    /// total.
    /// </summary>
    int LevalCoins;
    private int target;

   


    /// <summary>
    /// Static, so it outlives scene loads. RewAdMob here sets it, and MainManu's RewAdMob clears
    /// it.
    /// </summary>
    public static bool Rewardx2;

    /// <summary>
    /// AnimalGenrate picks a prefab and a spawn point from these at random; civilinTarget becomes
    /// each spawned animal's target.
    /// </summary>
    public GameObject[] Animals;
    public GameObject[] DinoPosition;
    public Transform civilinTarget;
    #endregion

    /// <summary>
    /// Sound settings are applied in Awake, so the AudioSources present when the scene loads are
    /// muted or unmuted before any Start runs.
    /// </summary>
    void Awake()
    {

        SoundManager();
        AdsManager.Instance.HideBanner();
    }



    void Start ()
    {


        genrate = true;
        
        // LevelAnmil sets the kill target before the first Update compares DieCount against it.
        LevelAnmil();
        once = true;
        Notic = true;
        noticepanalbol = true;
        DieCount = 0;
        instance = this;

        
        // Only the group whose index equals the current level is activated and harvested. An index
        // outside LevelsEnemy activates no group and adds no attackers.
        for (int i = 0; i < LevelsEnemy.Length; i++)
        {
            if (i == MainManu.currentLevel)
            {
               
                LevelsEnemy[i].SetActive(true);
                for (int j = 0; j < LevelsEnemy[MainManu.currentLevel].transform.childCount; j++)
                {
                    AttackAnimal.Add(LevelsEnemy[MainManu.currentLevel].transform.GetChild(j).gameObject);
                }
            }
            else
            {
                LevelsEnemy[i].SetActive(false);
            }
        }
    }
   
    /// <summary>
    /// Maps the level index to its kill target; for example, level 6 needs 11 kills and level 2
    /// needs 4. These values match the denominators Update prints beside DieCount.
    /// </summary>
    private void LevelAnmil()
    {
        if (MainManu.currentLevel == 0)
        {
            AnimalKill = 3;
        }
        else if (MainManu.currentLevel == 1)
        {
            AnimalKill = 3;
        }

        else if (MainManu.currentLevel == 6)
        {
            AnimalKill = 11;
        }

        else if (MainManu.currentLevel == 3)
        {
            AnimalKill = 5;
        }
        else if (MainManu.currentLevel == 4)
        {
            AnimalKill = 5;
        }
        else if (MainManu.currentLevel == 5)
        {
            AnimalKill = 5;
        }

        else if (MainManu.currentLevel == 2)
        {
            AnimalKill = 4;
        }
        else if (MainManu.currentLevel == 7)
        {
            AnimalKill = 7;
        }
        else if (MainManu.currentLevel == 8)
        {
            AnimalKill = 6;
        }

        else if (MainManu.currentLevel == 9)
        {
            AnimalKill = 5;
        }
    }
	void Update ()
    {
        
        if (genrate)
        {
            // The first spawn comes 10 scaled seconds after the first frame, then every 10. Invoke
            // timers follow Time.timeScale, so pauses and notice panels delay them too.
            InvokeRepeating("AnimalGenrate", 10, 10);
            genrate = false;
        }

        // The countdown stops once it reaches 1 second; its last step lands just under it and
        // shows 00:00. For example, 125.4 left gives Minutes 2 and Seconds 5, shown as "02:05".
        if (TimeLeft > 1)
        {
            TimeLeft -= Time.deltaTime;
            Minutes = Mathf.Floor(TimeLeft / 60);
            Seconds = Mathf.Floor(TimeLeft % 60);
            Timer.text = Minutes.ToString("00") + ":" + Seconds.ToString("00");
        }
        else
        {
            // Spawning stops for good once the countdown reaches 1 second.
            CancelInvoke("AnimalGenrate");
        }

        // Distinct removes repeats, and the null filter drops enemies destroyed since the last
        // frame, because Unity treats a destroyed object as equal to null. Without this, AttackRun
        // would call GetComponent on destroyed entries.
        AttackAnimal = AttackAnimal.Distinct().ToList();
        AttackAnimal = AttackAnimal.Where(item => item != null).ToList();
       
        // Health at or below 2 schedules failure 2 seconds later, but only if no outcome has
        // claimed the latch yet.
        if (HealthBar.value <= 2 && once)
        {
            once = false;
            Invoke("Fali",2);
        }


        // Only level 8 fails when time runs out; on other levels the end of the countdown just
        // stops spawning. Its timer text is rewritten with the same values computed above.
        if (MainManu.currentLevel == 8)
        {
            if (TimeLeft > 1)
            {
                Minutes = Mathf.Floor(TimeLeft / 60);
                Seconds = Mathf.Floor(TimeLeft % 60);
                Timer.text = Minutes.ToString("00") + ":" + Seconds.ToString("00");
            }
           else
            {
                if (once)
                {
                    once = false;
                   
                    Invoke("Fali", 2f);
                }
            }
        }


        // Each level block follows the same pattern: show kills against the target, then on
        // reaching it raise unlock progress and, once only, schedule completion and pay coins.
        if (MainManu.currentLevel == 0)
        {
          
            AnimalCountText.text = DieCount.ToString("00") + "/3";
            if (DieCount == AnimalKill)
            {
                // This runs every frame while the target is met, outside the latch, but it stops
                // after one increment. With 0 stored on level 0, the first frame stores 1 and
                // later frames see 1 > 0. Replaying an earlier level leaves progress unchanged.
                if (PlayerPrefs.GetInt("LevelsCompleted") <= MainManu.currentLevel)
                {
                    PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
                }
                if (once)
                {
                    once = false;

                    // The complete panel opens 5 scaled seconds later, while the coins are paid at
                    // once.
                    Invoke("Complet", 5);

                   




                    LevalCoins += 300;
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevalCoins);
                    Coins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
                }
            }
        }


        if (MainManu.currentLevel == 1)
        {
            if (noticepanalbol)
            {
                // A time scale of 0.001 rather than 0 keeps the scene ticking very slowly while
                // the panel is up. The countdown, spawn timer and delayed calls all slow by the
                // same factor.
                NoticPanal.SetActive(true);
                Time.timeScale = 0.001f;
            }
          
            AnimalCountText.text = DieCount.ToString("00") + "/3";
            if (DieCount == AnimalKill)
            {
                if (PlayerPrefs.GetInt("LevelsCompleted") <= MainManu.currentLevel)
                {
                    PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
                }
                if (once)
                {
                    once = false;

                    Invoke("Complet", 5);
                    LevalCoins += 300;
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevalCoins);
                    Coins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
                }
            }
        }



        if (MainManu.currentLevel == 6)
        {
            if (noticepanalbol)
            {
                NoticPanal2.SetActive(true);
                Time.timeScale = 0.001f;
            }

            AnimalCountText.text = DieCount.ToString("00") + "/11";
            if (DieCount == AnimalKill)
            {
                if (PlayerPrefs.GetInt("LevelsCompleted") <= MainManu.currentLevel)
                {
                    PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
                }
                if (once)
                {
                    once = false;

                    Invoke("Complet", 5);
                    LevalCoins += 300;
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevalCoins);
                    Coins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
                }
            }

        }
        if (MainManu.currentLevel == 3)
        {
           
            AnimalCountText.text = DieCount.ToString("00") + "/5";
            if (DieCount == AnimalKill)
            {
                if (PlayerPrefs.GetInt("LevelsCompleted") <= MainManu.currentLevel)
                {
                    PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
                }
                if (once)
                {
                    once = false;

                    Invoke("Complet", 5);
                    LevalCoins += 300;

                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevalCoins);
                    Coins.text = PlayerPrefs.GetInt("TotalCoins").ToString();

                }

               
            }
        }

        if (MainManu.currentLevel == 4)
        {
            
            AnimalCountText.text = DieCount.ToString("00") + "/5";
            if (DieCount == AnimalKill)
            {
                if (PlayerPrefs.GetInt("LevelsCompleted") <= MainManu.currentLevel)
                {
                    PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
                }
                if (once)
                {
                    once = false;

                    Invoke("Complet", 5);

                    LevalCoins += 300;
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevalCoins);
                    Coins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
                }
            }

        }


        if (MainManu.currentLevel == 5)
        {
           
            AnimalCountText.text = DieCount.ToString("00") + "/5";
            if (DieCount == AnimalKill)
            {
                if (PlayerPrefs.GetInt("LevelsCompleted") <= MainManu.currentLevel)
                {
                    PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
                }
                if (once)
                {
                    once = false;

                    Invoke("Complet", 5);

                  
                    LevalCoins += 300;
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevalCoins);
                    Coins.text = PlayerPrefs.GetInt("TotalCoins").ToString();

                }
            }

        }


        if (MainManu.currentLevel == 2)
        {

            if (noticepanalbol)
            {
                NoticPanal1.SetActive(true);
                Time.timeScale = 0.001f;
            }

            AnimalCountText.text = DieCount.ToString("00") + "/4";
            if (DieCount == AnimalKill)
            {
                if (PlayerPrefs.GetInt("LevelsCompleted") <= MainManu.currentLevel)
                {
                    PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
                }
                if (once)
                {
                    once = false;

                    Invoke("Complet", 5);
                    LevalCoins += 300;

                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevalCoins);
                    Coins.text = PlayerPrefs.GetInt("TotalCoins").ToString();

                }
             
            }

        }
        if (MainManu.currentLevel == 7)
        {
           
            AnimalCountText.text = DieCount.ToString("00") + "/7";
            if (DieCount == AnimalKill)
            {
                if (PlayerPrefs.GetInt("LevelsCompleted") <= MainManu.currentLevel)
                {
                    PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
                }
                if (once)
                {
                    once = false;

                    Invoke("Complet", 5);

                   
                    LevalCoins += 300;
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevalCoins);
                    Coins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
                }
            }
        }
        if (MainManu.currentLevel == 8)
        {
           
            AnimalCountText.text = DieCount.ToString("00") + "/6";
            if (DieCount == AnimalKill)
            {
                if (PlayerPrefs.GetInt("LevelsCompleted") <= MainManu.currentLevel)
                {
                    PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
                }
                if (once)
                {
                    once = false;

                    Invoke("Complet", 5);
                   
                    LevalCoins += 300;
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevalCoins);
                    Coins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
                }
            }

        }
        if (MainManu.currentLevel == 9)
        {
            if (noticepanalbol)
            {
                NoticPanal3.SetActive(true);
                Time.timeScale = 0.001f; 
            }
            // Level 9 schedules completion and pays coins but does not change LevelsCompleted.
            AnimalCountText.text = DieCount.ToString("00") + "/5";
            if (DieCount == AnimalKill)
            {
               
                if (once)
                {
                    once = false;

                    Invoke("Complet", 5f);
                   
                    LevalCoins += 300;
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevalCoins);
                    Coins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
                }
            }

        }


    }

    #region AttackScript
    /// <summary>
    /// Sets Attack on every tracked enemy whose NaveMoveTarget reports IsAttack. Each entry must
    /// carry a NaveMoveTarget, or GetComponent returns null and the property access throws.
    /// </summary>
    public void AttackRun()
    {
        foreach (GameObject AttackingAnimal in AttackAnimal)
        {

            if (AttackingAnimal.GetComponent<NaveMoveTarget>().IsAttack)
            {
                AttackingAnimal.GetComponent<NaveMoveTarget>().Attack = true;
            }
        }
    }
    #endregion

    #region Complet &Fali
    /// <summary>
    /// Runs from a delayed Invoke. It opens nothing if the fail panel is already up, so whichever
    /// panel opens first stays alone.
    /// </summary>
    void Complet()
    {
       
            if (!FailPanal.activeSelf)
            {
                CompletPanal.SetActive(true);
            AdsManager.Instance.ShowSmartBannerAtTop();

              AdsManager.Instance.CompleteAd_Unity_Admob_Applovin_StartAppIntertitial();
              
                
            }
           
        

    }
    /// <summary>
    /// Closes all notice panels, restores normal time and clears the flag that Update uses to
    /// reopen them on each frame.
    /// </summary>
    public void NoticeForLevels()
    {
        
        Time.timeScale = 1f;
        noticepanalbol = false;
        NoticPanal.SetActive(false);
        NoticPanal1.SetActive(false);
        NoticPanal2.SetActive(false);
        NoticPanal3.SetActive(false);
    }
    /// <summary>
    /// Mirror of Complet: skipped when the complete panel is already showing.
    /// </summary>
    public void Fali()
    {
        
    
          
            if (!CompletPanal.activeSelf)
            {
                FailPanal.SetActive(true);
            AdsManager.Instance.ShowSmartBannerAtTop();
            AdsManager.Instance.FailAd_Heyzapp_Admob_Unity_Applovin_Startapp();
        }
        
    }
    /// <summary>
    /// A time scale of 0 halts deltaTime-driven play and scaled Invoke timers until Resume, restart
    /// or home sets it back to 1.
    /// </summary>
    public void Puse()
    {
      
        PusePanal.SetActive(true);
        Time.timeScale = 0;
       
           
            AdsManager.Instance.ShowSmartBannerAtTop();
        AdsManager.Instance.PauseAd_Unity_Heyzapp_admob_applovin_Startapp();
    }
    #endregion

    #region NextLeve,PreviousLevel,HomeScene.reStart and Continew
    /// <summary>
    /// currentLevel is static, so the reloaded scene's Start picks up the new value. Level 9 wraps
    /// to 0 and is then incremented, so the level after 9 is 1, not 0.
    /// </summary>
    public void NextButten()
    {

        if (MainManu.currentLevel == 9)
        {
            MainManu.currentLevel = 0;
        }
        MainManu.currentLevel++;

        Application.LoadLevel(Application.loadedLevel);
        AdsManager.Instance.HideBanner();

    }
    /// <summary>
    /// Time.timeScale is global and survives the reload, so it is reset to 1 first; otherwise a
    /// restart from the pause panel would begin frozen.
    /// </summary>
    public void ReStartButten()
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
        AdsManager.Instance.HideBanner();
        AdsManager.Instance.ShowInterstitial();
    }
    /// <summary>
    /// Panels are hidden and normal time is restored before scene index 1 loads.
    /// </summary>
    public void HomeButten()
    {
        FailPanal.SetActive(false);
        PusePanal.SetActive(false);
        CompletPanal.SetActive(false);
        Time.timeScale = 1;
        Application.LoadLevel(1);
        AdsManager.Instance.ShowBannerAtTop();
        AdsManager.Instance.ShowInterstitial();
    }
    public void Resume()
    {
        PusePanal.SetActive(false);
        Time.timeScale = 1;
        AdsManager.Instance.HideBanner();
    }
    #endregion
    #region Reward
    /// <summary>
    /// The flag is set as soon as the video is requested, without waiting for any result from it.
    /// </summary>
    public void RewAdMob()
    {
        
        RewardedVideo_Admob.Instance.Reward_Video_Show();
        Rewardx2 = true;
    }
    #endregion

    /// <summary>
    /// Called by the repeating Invoke on every level, but spawns only on level 6: one random prefab
    /// at one random spawn point, aimed at civilinTarget. Random.Range with int bounds excludes the
    /// upper bound, so every index can be picked.
    /// </summary>
    void AnimalGenrate()
    {

        if (MainManu.currentLevel == 6)
        {
            
            GameObject animal = Instantiate(Animals[Random.Range(0, Animals.Length)], DinoPosition[Random.Range(0, DinoPosition.Length)].transform.position, Quaternion.identity) as GameObject;
            animal.GetComponent<NaveMoveTarget>().Target = civilinTarget;


        }

    }


	/// <summary>
	/// Collects the AudioSources that exist at call time; sources created later are not touched. A
	/// stored Sound of 1 mutes them all, and any other value, including an unset key read as 0,
	/// unmutes them.
	/// </summary>
	private void SoundManager()
	{
		
        RFPSAS.AddRange(FindObjectsOfType<AudioSource>());


        RFPSAS = RFPSAS.Distinct().ToList();
        RFPSAS = RFPSAS.Where(item => item != null).ToList();


        if (PlayerPrefs.GetInt ("Sound") == 1)
		{
			
            foreach (AudioSource AS in RFPSAS)
			{
				
				AS.mute = true;
			}
		}
		else
		{
			
			foreach (AudioSource AS in RFPSAS)
			{
				
				AS.mute = false;
			}
		}

	}

}
