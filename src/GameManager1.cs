/*
 * Runs a level: it holds the UI panels, a progress bar, and the coin and level counters stored in
 * PlayerPrefs. Other scripts report progress by writing currentValue and maxValue and by calling
 * Win, Lose or continuePanel, and UI buttons call the remaining methods. Coins live under the
 * "Coins" key and the level number under "level1". Money earned in a level stays in addMoney until
 * nextScene adds it to the coins and loads a random scene. The ad-reward methods call their
 * completion handlers directly with completed set to true.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
using PathCreation.Examples;


public class GameManager1 : MonoBehaviour
{ 
    [HideInInspector]
    public static GameManager1 instance;
    public GameObject Player;
    [SerializeField] Stat exp;
    public GameObject LosePanel;
    public GameObject WinPanel;
    public GameObject ContinuePanel;
    public GameObject SettingPanel;
    public GameObject MainMenuPanel;
    public GameObject ShopPanel;
    public float maxValue;
    public float currentValue;
    public GameObject MultipleMoney;
    private GameObject Enemy;
    public Text ProcentLv;
    private int sceneToLoad;
    private string lastLevel;
    public Text currentLevel;
    public Text currentMoney;
    public Text recivedMoney;
    public int addMoney; 
    public Animator Box;
    public Animator SettingAnimation;
    public ParticleSystem Particle1;
    public ParticleSystem Particle2;
    public ParticleSystem Particle3;
    public ParticleSystem Particle4;
    public ParticleSystem Particle5;
    public ParticleSystem Particle6;

    /// <summary>
    /// Keeps the first GameManager1 as the static instance that SkinHolder1 and TimeAdsContinue
    /// reach. maxValue starts at 0 here, and Lose later divides by it.
    /// </summary>
    private void Awake()
    {
        // If the value isn't assigned...
        if (instance == null)
        {
            // ... set this object's reference to as equal to the cureent instance
            instance = this;
        }
        else if (instance != this)
        {
            // If it's not, destroy THIS object because there is an instance already
            Destroy(gameObject);
        }
        maxValue = 0.0f;
        }
    

    private void Start() {
        // The bar takes whatever maxValue holds when Start runs, and Update then copies
        // currentValue into it every frame.
        exp.Initialize(0.0f, maxValue);
        // Shows the saved level number, which defaults to 1 when nothing is stored.
        currentLevel.text = "关卡 "+PlayerPrefs.GetInt("level1",1).ToString();
        TextMoney();
    }
    
    private void Update() {
        exp.MyCurrentValue = currentValue;  
       
    }

   

    public void Win() {
        WinPanel.SetActive(true);
        Box.SetTrigger("win");
        Particle1.Play();
        Particle2.Play();
        Particle3.Play();
        Particle4.Play();
        Particle5.Play();
        Particle6.Play();
        RecivedMoney();
    }
    public void AdsPlusMoney()
    {
        int coins = PlayerPrefs.GetInt("Coins",0)+100;
        PlayerPrefs.SetInt("Coins",coins);
        TextMoney();
    }
    public void WatchAd100()
    {
        CompleteMethod100(completed : true , advertiser :"watch Ads+100");
    }
    
    public void RecivedMoney(){
    recivedMoney.text =""+addMoney;
   }
   public void WatchAdMoneyx5()
    {
        CompleteMethod(completed : true , advertiser :"X5");
    }

    private void CompleteMethod(bool completed, string advertiser){
        
        Debug.Log($"Closed rewarded from: {advertiser} -> Completed {completed}");
       
        if (completed)
        {
            Moneyx5();
        }
    }
     private void CompleteMethod100(bool completed, string advertiser){
        
        Debug.Log($"Closed rewarded from: {advertiser} -> Completed {completed}");
        if (completed)
        {
            AdsPlusMoney();
        }
    }
   public void Moneyx5()
   {   
    
        // Multiplies the pending reward, so 20 becomes 100, then hides the button that offers it.
        addMoney = addMoney *5;
        RecivedMoney();
        MultipleMoney.SetActive(false);
   }
   
   
  
   public void TextMoney()
   {
     currentMoney.text = PlayerPrefs.GetInt("Coins",0).ToString();
   }

    public void Lose() {
        LosePanel.SetActive(true);
        
        // Integer percent of progress: currentValue 30 out of maxValue 120 gives 25, and the cast
        // drops any fraction.
        int procent = (int) ((currentValue* 100)/maxValue);
        ProcentLv.text = "完成了"+procent.ToString() + "% 的进度";  
          
    }

    

    public void PanelSetting() {
            // The two checks exclude each other, so each call fires exactly one trigger based on
            // whether the panel is active.
            if (SettingPanel.activeSelf == false)
                {
                SettingAnimation.SetTrigger("Open");
                }
            if (SettingPanel.activeSelf == true)
                {
                SettingAnimation.SetTrigger("Close");
                }
           
    }
 
    public void ShopPanelOpen() {
        ShopPanel.SetActive(true);
        MainMenuPanel.SetActive(false);
        // Opening the shop turns PathFollower control off, and closing the menu or the shop turns
        // it back on.
        Player.GetComponent<PathFollower>().haveControl = false;
    }
    public void closeMenu() {
        MainMenuPanel.SetActive(false);
        Player.GetComponent<PathFollower>().haveControl = true;
    }
      /// <summary>
      /// Remembers the enemy involved so that WatchAds can destroy it if the player chooses to
      /// continue.
      /// </summary>
      public void continuePanel(GameObject other) {
        ContinuePanel.SetActive(true);
        Enemy = other;       

    }
    public void WatchAds(){
        ContinuePanel.SetActive(false);
        LosePanel.SetActive(false);
        Player.GetComponent<PathFollower>().haveControl = true;
        Destroy(Enemy);
        Player.transform.GetChild(0).gameObject.SetActive(true);
    }
    public void Restart() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        LosePanel.SetActive(false);

    }
    
    public void nextScene() 
    {     
        int coins = addMoney + PlayerPrefs.GetInt("Coins",0);
        PlayerPrefs.SetInt("Coins",coins);
        TextMoney();
        RecivedMoney();
        // The level counter goes up before the load, so the next scene's Start shows the new
        // number.
        PlayerPrefs.SetInt("level1",PlayerPrefs.GetInt("level1",1)+1);
        FadeToScene();
    }
    public void FadeToScene()
    {
        // Integer Random.Range excludes the upper bound, so the loaded build index is between 1
        // and 9.
        SceneManager.LoadScene(Random.Range(1,10));
    }
    
    public void BackButtonShop() {
        ShopPanel.SetActive(false);
        MainMenuPanel.SetActive(true);
        Player.GetComponent<PathFollower>().haveControl = true;
    }
    public void NoThanks() {
        ContinuePanel.SetActive(false);
        LosePanel.SetActive(true);
    }

   
}
