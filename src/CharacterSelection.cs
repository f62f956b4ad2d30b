/*
 * Drives a selection screen for three robots, picked by GunCounter from 0 to 2. The arrow methods
 * hide every robot and step the index, and Update, reading PlayerPrefs each frame, shows the
 * current robot and sets its price, lock and buttons from saved ownership flags. btn_buy spends
 * the coin total stored under "CashReward" to unlock robot 1 or 2, then shows a success or failure
 * panel through coroutines that also switch the canvas render mode. back and next show a loading
 * dialog and start an async scene load whose progress fills an image.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class CharacterSelection : MonoBehaviour
{
    public static CharacterSelection instance;

    [Space(5)]
    [Header("Buttons")]
    [SerializeField]
    public GameObject btnNext, btnBuy, locked, rate_bar, LeftArrow, RightArrow;

    [Header("Players")]
    [SerializeField]
    public GameObject[] Robots;
    [Space(5)]
    [Header("Panels")]
    [SerializeField]
    public GameObject unAableToPurchase, purchasesccessfully, Canvas, buyPanel;

    [Space(5)]
    [Header("Others")]
    [SerializeField]
    public Text TotalCoins, car_rates;
    public AudioClip clickSound;
    AudioSource myAudio;

    public Transform LoadingDailog;
    public Image LoadingFiller;
    [HideInInspector]
    public AsyncOperation asyncLevelLoad;

    /// <summary>
    /// Index into Robots: 0 is the free hero, 1 and 2 have saved ownership flags. The arrow methods
    /// keep it within 0 to 2, so Robots needs at least three entries.
    /// </summary>
    public int GunCounter;
    int Total, seeAdd;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // WaitForSeconds in the panel coroutines uses scaled time, so a timeScale of 0 carried
        // over from another scene would leave those panels stuck.
        Time.timeScale = 1;
        GunCounter = 0;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        myAudio = GetComponent<AudioSource>();
        if (GunCounter == 0)
        {
            foreach (GameObject robot in Robots)
            {
                robot.SetActive(false);
            }
            Robots[0].SetActive(true);
            btnBuy.SetActive(false); locked.SetActive(false); btnNext.SetActive(true);
        }
    }

    private void FixedUpdate()
    {
        try
        {
            // asyncLevelLoad stays null until back or next starts Loading; fillAmount then follows
            // progress in the range 0 to 1.
            if (null != asyncLevelLoad) { LoadingFiller.GetComponent<Image>().fillAmount = asyncLevelLoad.progress; }
        }
        catch (System.NullReferenceException)
        {
            Debug.Log("Async not loaded!");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Reading the prefs every frame keeps the coin display current after btn_buy or a purchase
        // changes "CashReward".
        Total = PlayerPrefs.GetInt("CashReward");
        TotalCoins.text = Total.ToString();
        // Update only turns the current robot on. Hiding the others depends on CounterLeft and
        // CounterRight, which hide every robot before changing the index.
        if (GunCounter == 0)//Hero
        {
            Robots[0].SetActive(true);
            btnBuy.SetActive(false); locked.SetActive(false); btnNext.SetActive(true);
            LeftArrow.SetActive(false); RightArrow.SetActive(true);
            car_rates.text = "Free";
        }
        if (GunCounter == 1)//Robot1
        {
            Robots[1].SetActive(true);
            LeftArrow.SetActive(true); RightArrow.SetActive(true);

            // A flag of 1 means owned; any other value, including the 0 returned for a missing
            // key, shows the robot as locked.
            if (PlayerPrefs.GetInt("gangster.robot.simulator.robot1") == 1)
            {
                btnBuy.SetActive(false); btnNext.SetActive(true); locked.SetActive(false);
                car_rates.text = "purchased";
            }
            else
            {
                // These prices are only displayed; btn_buy checks and subtracts its own 5000 and
                // 10000, so both places must change together.
                car_rates.text = 5000.ToString();
                btnBuy.SetActive(true); btnNext.SetActive(false); locked.SetActive(true);
            }
        }
        if (GunCounter == 2)//Robot2
        {
            Robots[2].SetActive(true);
            LeftArrow.SetActive(true); RightArrow.SetActive(false);
            if (PlayerPrefs.GetInt("gangster.robot.simulator.robot2") == 1)
            {
                btnBuy.SetActive(false); btnNext.SetActive(true); locked.SetActive(false);
                car_rates.text = "purchased";
            }
            else
            {
                car_rates.text = 10000.ToString();
                btnBuy.SetActive(true); btnNext.SetActive(false); locked.SetActive(true);
            }

        }
    }

    public void btn_buy()//Buy Button
    {
        myAudio.PlayOneShot(clickSound);
        // Example: with 7000 coins on robot 1 the balance becomes 2000 and the flag is saved; with
        // 3000 nothing is saved and the failure panel opens. A robot already owned gets only the
        // click sound.
        if (GunCounter == 1)
        {
            if (PlayerPrefs.GetInt("gangster.robot.simulator.robot1") != 1)
            {
                int _fupgrade = PlayerPrefs.GetInt("CashReward");
                if (PlayerPrefs.GetInt("CashReward") >= 5000)
                {
                    _fupgrade = _fupgrade - 5000;
                    PlayerPrefs.SetInt("CashReward", _fupgrade);
                    PlayerPrefs.SetInt("gangster.robot.simulator.robot1", 1);
                    // Coroutines are started by name here, so the string must match the method
                    // name exactly.
                    StartCoroutine("my_method");
                }
                else
                {
                    StartCoroutine("my_method1");
                }
            }
        }
        else if (GunCounter == 2)
        {
            if (PlayerPrefs.GetInt("gangster.robot.simulator.robot2") != 1)
            {
                int fupgrade = PlayerPrefs.GetInt("CashReward");
                if (PlayerPrefs.GetInt("CashReward") >= 10000)
                {
                    fupgrade = fupgrade - 10000;
                    PlayerPrefs.SetInt("CashReward", fupgrade);
                    PlayerPrefs.SetInt("gangster.robot.simulator.robot2", 1);
                    StartCoroutine("my_method");
                }
                else
                {
                    StartCoroutine("my_method1");
                }
            }
        }
    }

    public void buy_with_money()//Buy With Cash
    {
        myAudio.PlayOneShot(clickSound);
        if (GunCounter == 1)
        {
            // GunCounter's value is passed on as the product index, so 1 and 2 select the matching
            // robot's product.
            VALVOBEX_InAppController.Instance.BuyInAppProduct(1);
        }
        if (GunCounter == 2)
        {
            VALVOBEX_InAppController.Instance.BuyInAppProduct(2);
        }
    }

    public void buy_panel_disable() //Buy Purchase Panel
    {
        StartCoroutine("my_method");
    }

    IEnumerator my_method1()
    {
        // Shows the failure message for one second, then opens the buy panel with the canvas in
        // overlay mode so the panel draws over the scene.
        unAableToPurchase.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        unAableToPurchase.SetActive(false);
        buyPanel.SetActive(true);
        Canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
    }
    IEnumerator my_method()
    {
        // Shows success for one second, then closes the buy panel and returns the canvas to camera
        // mode.
        purchasesccessfully.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        purchasesccessfully.SetActive(false);
        buyPanel.SetActive(false);
        Canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
    }

    public void cancel_buy()
    {
        myAudio.PlayOneShot(clickSound);
        buyPanel.SetActive(false);
        Canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
    }

    public void back()
    {
        myAudio.PlayOneShot(clickSound);
        // Overlay mode lets the loading dialog draw on top while the next scene loads.
        Canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
        LoadingDailog.gameObject.SetActive(true);
        StartCoroutine(Loading("Menu"));
    }

    public void next()
    {
        myAudio.PlayOneShot(clickSound);
        Canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
        LoadingDailog.gameObject.SetActive(true);
        StartCoroutine(Loading("ModeSelection"));


        if (Application.platform == RuntimePlatform.Android||Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // The interstitial shows only on Android or iOS, and only when this flag is 0, which
            // is also its value when unset; the scene load has already started by then.
            if (PlayerPrefs.GetInt("gangster.robot.simulator_rds") == 0)
            {
                ConsoliAds.Instance.ShowInterstitial(1);
            }
        }
    }

    IEnumerator Loading(string LevelName)
    {
        // Stored in the field so FixedUpdate can read its progress while this coroutine waits.
        asyncLevelLoad = SceneManager.LoadSceneAsync(LevelName);
        yield return asyncLevelLoad;
    }

    public void CounterLeft()
    {
        myAudio.PlayOneShot(clickSound);
        foreach (GameObject robot in Robots)
        {
            robot.SetActive(false);
        }
        // The index stops at 0 here and at 2 in CounterRight; it does not wrap around.
        if (GunCounter > 0)
        {
            GunCounter--;
        }
    }

    public void CounterRight()
    {
        myAudio.PlayOneShot(clickSound);
        foreach (GameObject robot in Robots)
        {
            robot.SetActive(false);
        }
        if (GunCounter < 2)
        {
            GunCounter++;
        }
    }
}
