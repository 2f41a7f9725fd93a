/*
 * Holds a currency amount; every assignment, including those in the constructors, goes through
 * Amount and notifies the listener. The name-only constructors load the amount saved under the
 * name, or 1 if none is saved. Nothing is written back until Save.
 */
using UnityEngine;

public class Wallet {
    public delegate void OnCurrencyAmountChangeAction(int currentAmount);
    public OnCurrencyAmountChangeAction OnCurrencyAmountChange;
    private int currencyAmount;
    private string currencyName = "Currency";

    public int Amount
    {
        get
        {
            return currencyAmount;
        }
        set
        {
            currencyAmount = value;
            // No listener can be attached yet during construction, so the check avoids a null
            // call.
            if(OnCurrencyAmountChange != null)
            {
                OnCurrencyAmountChange(value);
            }
        }
    }

    public Wallet(string name, int startValue)
    {
        currencyName = name;
        Amount = startValue;
    }
    public Wallet(string name)
    {
        currencyName = name;
        Amount = PlayerPrefs.GetInt(currencyName, 1);//先取一个1
    }
    public Wallet()
    {
        currencyName = "Currency";
        Amount = PlayerPrefs.GetInt(currencyName, 1);
    }

    /// <summary>
    /// Saved under the wallet's name, which is the key the loading constructors read.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.SetInt(currencyName, Amount);
    }
}
