/*
 * Stores and reads game values as integers in PlayerPrefs, with one key per value. When a key is
 * missing, loads fall back to defaults: level and volume give 1, and crystal and player give 0.
 * Score, items and BoolPlay give 0 through GetInt's own default. SaveAll writes six of these
 * values in one call, but not items.
 */
using UnityEngine;

public class SaveLoad : MonoBehaviour
{
   

    public void SaveLevel(int level)
    {
        PlayerPrefs.SetInt("level", level);
    }

    public void SaveCrystal(int crystal)
    {
        PlayerPrefs.SetInt("crystal", crystal);
    }

    public void SaveScore(int score)
    {
        PlayerPrefs.SetInt("score", score);
    }

    public void SavePlayer(int index)
    {
        PlayerPrefs.SetInt("player", index);
    }
    public void SaveVolume(int index)
    {
        PlayerPrefs.SetInt("volume", index);
    }
    public void SaveItem(int index, int value)
    {
        // Each item gets its own key built from its index; index 3 uses "item3".
        PlayerPrefs.SetInt("item" + index, value);
    }
    public void SaveBoolPlay(int index)
    {
        PlayerPrefs.SetInt("BoolPlay", index);
    }

    public int LoadLevel()
    {
        return PlayerPrefs.GetInt("level",1);
    }

    public int LoadCrystal()
    {
        return PlayerPrefs.GetInt("crystal",0);
    }

    public int LoadScore()
    {
        return PlayerPrefs.GetInt("score");
    }

    public int LoadPlayer()
    {
        return PlayerPrefs.GetInt("player",0);
    }

    public int LoadVolume()
    {
        return PlayerPrefs.GetInt("volume",1);
    }

    public int LoadItem(int index)
    {
        return PlayerPrefs.GetInt("item" + index);
    }
    public int LoadBoolPlay()
    {
        return PlayerPrefs.GetInt("BoolPlay");
    }
    public void SaveAll(int level, int crystal, int score, int player, int volume,int playState)
    {
        SaveLevel(level);
        SaveCrystal(crystal);
        SaveScore(score);
        SavePlayer(player);
        SaveVolume(volume);
        SaveBoolPlay(playState);
    }
    

}
