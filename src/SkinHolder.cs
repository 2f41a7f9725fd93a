/*
 * One shop entry. It shows the icon when its skin is unlocked and the price otherwise. Select
 * applies an unlocked skin straight away. For a locked skin it buys it when the wallet covers the
 * price: it charges the price, saves the unlock, refreshes the entry and selects it. Without
 * enough coins it only logs.
 */
using UnityEngine;
using UnityEngine.UI;
public class SkinHolder : MonoBehaviour {
    [SerializeField]
    private Image iconImage;
    public SkinData data;
    public Text txv;
    public GameObject Lock;
    public void UpdateSkin() {
        iconImage.gameObject.SetActive(data.IsUnlocked);
        iconImage.sprite = data.icon;
        if(data.IsUnlocked) {
            txv.gameObject.SetActive(false);
            Lock.SetActive(false);
        }
        else {
            // Locked entries keep their price text and Lock object visible.
            txv.text = "$" + data.coins;
        }
    }

    public void SetSkin(SkinData data) {
        this.data = data;
        UpdateSkin();
    }

    public void Select() {
        if(data.IsUnlocked) {
            data.Select();
            Singleton<Shop>.Instance.Select(this);
            GameObject.Find("Bottom sphere").GetComponent<MeshFilter>().mesh = data.m1;

        }
        else {
            // A price equal to the balance is enough and leaves 0.
            if(Singleton<GameManager>.Instance.wallet.Amount >= data.coins) {
                Debug.Log("购买皮肤");
                Lock.SetActive(false);
                // Charged before the unlock is saved; the wallet setter notifies its listeners at
                // once.
                Singleton<GameManager>.Instance.wallet.Amount -= data.coins;
                data.IsUnlocked = true;
                UpdateSkin();
                data.Select();
                Singleton<Shop>.Instance.Select(this);
                GameObject.Find("Bottom sphere").GetComponent<MeshFilter>().mesh = data.m1;

            }
            else {
                Debug.Log("先生您这张卡也没钱");
            }
        }
    }
}
