/*
 * Fills one shop entry from a SkinData1 and handles buying and selecting that skin. Ownership is
 * stored in PlayerPrefs under the skin's asset name plus "State". The chosen skin's name goes
 * under "SelectedSkin1" and coins under "Coins", and Shop1.instance supplies the selection marker.
 */
using UnityEngine.UI;
using UnityEngine;

public class SkinHolder1 : MonoBehaviour
{
   public Text priceText;
   public Image iconImage;
   public GameObject buyButton;
    private SkinData1 mySkin;
   
    public void SetSkinHolder(SkinData1 skin)
    {
        priceText.text = skin.cost.ToString();
        if (skin.icon != null)
        {   
            iconImage.sprite = skin.icon;
        }
        mySkin = skin;
        if (mySkin.isPreinlocked || PlayerPrefs.GetInt(mySkin.name +"State",0) ==1)
        {
            buyButton.SetActive(false);
        }
        if (PlayerPrefs.GetString("SelectedSkin1","1")==mySkin.name)
        {
            SelectorMove();
        }
    }
    
    private void SelectorMove()
    {
        Shop1.instance.selector.position = transform.position;
        Shop1.instance.selector.SetParent(transform);
        Shop1.instance.selector.localScale = Vector3.one;
        // Reparenting the marker and zeroing its anchored position centres it on this entry at
        // normal scale.
        Shop1.instance.selector.gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }

    public void SelectSkin()
    {
        PlayerPrefs.SetString("SelectedSkin1",mySkin.name);
        FindObjectOfType<SkinSelected>().SetSkin(mySkin);
        SelectorMove();
    }

    public void BuySkin()
    {        
        // With 250 coins and a cost of 200, buying leaves 50 coins and marks the skin as owned.
        // The setup then runs again to hide the buy button, and the skin is selected.
        if (PlayerPrefs.GetInt("Coins",0) >= mySkin.cost)
        {
            AddCoins(-mySkin.cost);
            PlayerPrefs.SetInt(mySkin.name + "State",1);
            SetSkinHolder(mySkin);
            SelectSkin();
        }
        
    }
   public void AddCoins(int amount)
    {
        int coins = PlayerPrefs.GetInt("Coins",0) + amount;
        PlayerPrefs.SetInt("Coins",coins);
        GameManager1.instance.TextMoney();
    }
}
