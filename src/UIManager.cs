/*
 * Keeps the in-game HUD up to date: the coin count, the current and next level labels, a progress
 * bar, the win and lose animations, and on/off icons for sound effects and music. Coin changes and
 * game-over events are subscribed in OnEnable and removed in OnDisable, so a disabled HUD receives
 * neither. The toggle buttons pass to SoundManager, and SetSFX and SetMusic show one icon of each
 * pair.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : Singleton<UIManager>
{
	[SerializeField] private Text prevText;
    [SerializeField] private Text nextText;
    [SerializeField] private Text coinText;
    [SerializeField] private Image progressImage;
    [SerializeField] private Animator gameAnim;
    [SerializeField] private GameObject sfxOff;
    [SerializeField] private GameObject sfxOn;
    [SerializeField] private GameObject musicOff;
    [SerializeField] private GameObject musicOn;
    int loseCount = 1;
    private void OnEnable() {
        Singleton<GameManager>.Instance.wallet.OnCurrencyAmountChange += UpdateCoins;
        GameManager.OnGameOver += GameOver;
    }

    private void OnDisable() {
        Singleton<GameManager>.Instance.wallet.OnCurrencyAmountChange -= UpdateCoins;
        GameManager.OnGameOver -= GameOver;
    }

    private void Start() {
        UpdateCoins(Singleton<GameManager>.Instance.wallet.Amount);
        prevText.text = Singleton<GameManager>.Instance.level.ToString();
        // At level 4, the labels read 4 for the current level and 5 for the next.
        nextText.text = (Singleton<GameManager>.Instance.level + 1).ToString();

        SetSFX(SoundManager.Instance.SFX);
        SetMusic(SoundManager.Instance.Music);
    }

    private void UpdateCoins(int coins)
    {
        coinText.text = coins.ToString();
    }

    private void GameOver(bool playerWon) {
        if (playerWon) gameAnim.SetTrigger("Win");
        else{
            gameAnim.SetTrigger("Lost");
            // loseCount counts the losses seen during this component's lifetime and is logged on
            // each one.
            Debug.Log("调用"+loseCount+"次");
            loseCount++;
        }   
    }

    public void UpdateProgress(float progress) {
        progressImage.fillAmount = progress;
    }

    public void ToggleSFX() {
        SoundManager.Instance.ToggleSFX();
    }

    public void ToggleMusic(){
        SoundManager.Instance.ToggleMusic();
    }

    public void SetSFX(bool value) {
        sfxOff.SetActive(!value);
        sfxOn.SetActive(value);
    }
    public void SetMusic(bool value) {
        musicOff.SetActive(!value);
        musicOn.SetActive(value);
    }
}
