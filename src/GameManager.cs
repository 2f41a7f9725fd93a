using System;
using UnityEngine;

/// <summary>
/// The road level's game state: the coin wallet, the saved level and the game-over event.
/// </summary>
public class GameManager : Singleton<GameManager> {
    public static event Action<bool> OnGameOver;
    // The "Coins" preference is the one purse GameManager1 and SkinHolder1 read as well.
    public Wallet wallet;
    public int level;
    public bool isGameOver;

    protected override void Awake() {
        base.Awake();
        wallet = new Wallet("Coins");
        level = PlayerPrefs.GetInt("Level", 1);
    }

    protected override void OnDestroy() {
        wallet.Save();
        base.OnDestroy();
    }

    /// <summary>
    /// Runs once per game; a win raises the saved level so the next run lays out the next one.
    /// </summary>
    public void GameOver(bool won) {
        if(isGameOver) {
            return;
        }
        isGameOver = true;
        if(won) {
            PlayerPrefs.SetInt("Level", level + 1);
        }
        wallet.Save();
        if(OnGameOver != null) {
            OnGameOver(won);
        }
    }

    public void UpdateProgress(int current, int total) {
        UIManager.Instance.UpdateProgress((float)current / total);
    }

    public void aniTodh(int value) {
        PlayerPrefs.SetInt("dh", value);
    }
}
