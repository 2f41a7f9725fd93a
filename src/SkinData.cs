/*
 * Asset describing a skin. Its unlock state and the current selection are saved in PlayerPrefs,
 * keyed by the asset's name, so two assets with the same name share both.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Create Skin", fileName = "New Skin")]
public class SkinData : ScriptableObject {
    public Sprite icon;
    public Texture2D texture;
    public bool isPreunlocked;
    public bool IsUnlocked {
        get {
            if(isPreunlocked) {
                return true;
            }
            // The key is the asset name plus a suffix; 1 means bought.
            if(PlayerPrefs.GetInt(name + "IsUnlocked", 0) == 1) {
                return true;
            }

            return false;
        }
        set {
            // Only true is saved; assigning false changes nothing, so an unlock cannot be undone
            // here.
            if(value) {
                PlayerPrefs.SetInt(name + "IsUnlocked", 1);
            }
        }
    }
    public bool Is70;
    public Mesh m1;
    public int coins;
    public int obj;
    public bool IsSelected() {
        // With nothing saved, only an asset named "default" counts as selected.
        if(PlayerPrefs.GetString("SelectedSkin", "default") != name) {
            return false;
        }
        else {
            return true;
        }
    }
    public void Select() {
        Debug.Log("选择：" + name);
        GameObject.Find("Bottom sphere").GetComponent<MeshFilter>().mesh = m1;
        PlayerPrefs.SetString("SelectedSkin", name);

    }
}
