/*
 * Shop UI singleton. At Awake it creates one SkinHolder per SkinData under shopContent and selects
 * the skin saved as selected. Select moves the selector highlight and resets the spheres'
 * renderers and every extra btn/top object. It then puts the skin texture on the shared
 * skinMaterial and applies that skin's mesh, material, aniTodh value and optional extra object
 * pair. UnlockRandomSkin spends 25 coins to unlock one random locked skin.
 */
using System.Collections.Generic;
using UnityEngine;


public class Shop : Singleton<Shop> {
    [SerializeField]
    private Material skinMaterial;
    [SerializeField]
    private Material skinMateria2;//贴图素材
    [SerializeField]
    private GameObject skinHolderPrefab;
    [SerializeField]
    private Transform shopContent;
    [SerializeField]
    private Transform selector;
    [SerializeField]
    private SkinData[] skins;
    private List<SkinHolder> skinholders = new List<SkinHolder>();
    public GameObject[] btn;
    public GameObject[] top;
    protected override void Awake() {
        // Base Awake must run first so that Singleton<Shop>.Instance is set before any holder's
        // Select can use it.
        base.Awake();

        for(int i = 0; i < skins.Length; i++) {
            SkinHolder skinHolder = Instantiate(skinHolderPrefab, shopContent).GetComponent<SkinHolder>(); skinHolder.SetSkin(skins[i]);
            if(skins[i].IsSelected()) {
                Select(skinHolder);
            }
            skinholders.Add(skinHolder);
        }
    }

    public void Select(SkinHolder skinHolder) {
        selector.parent = skinHolder.transform;
        selector.localPosition = Vector3.zero;
        selector.localScale = Vector3.one;
        // Both spheres are shown again here; only a skin with an extra object hides them below.
        GameObject.Find("Bottom sphere").GetComponent<MeshRenderer>().enabled = true;
        GameObject.Find("Top sphere").GetComponent<MeshRenderer>().enabled = true;
        // btn and top are indexed together, so top needs at least as many entries as btn.
        for(int i = 0; i < btn.Length; i++) {
            btn[i].SetActive(false);
            top[i].SetActive(false);
        }

        skinMaterial.mainTexture = skinHolder.data.texture;
        Debug.Log("换贴图");

        if(skinHolder.data.Is70) {
            Singleton<GameManager>.Instance.aniTodh(1);
            GameObject.Find("Bottom sphere").GetComponent<MeshFilter>().mesh = skinHolder.data.m1;
            GameObject.Find("Top sphere").GetComponent<MeshFilter>().mesh = skinHolder.data.m1;
            GameObject.Find("Top sphere").GetComponent<MeshRenderer>().material = skinMaterial;
            // obj 0 means no extra object; obj n shows btn[n - 1] and top[n - 1] in place of the
            // spheres.
            if(skinHolder.data.obj != 0) {
                GameObject.Find("Bottom sphere").GetComponent<MeshRenderer>().enabled = false;
                GameObject.Find("Top sphere").GetComponent<MeshRenderer>().enabled = false;

                btn[skinHolder.data.obj - 1].SetActive(true);
                top[skinHolder.data.obj - 1].SetActive(true);
            }
        }
        else {
            // In this branch the top sphere keeps its mesh and only its material changes.
            Singleton<GameManager>.Instance.aniTodh(0);
            GameObject.Find("Bottom sphere").GetComponent<MeshFilter>().mesh = skinHolder.data.m1;
            GameObject.Find("Top sphere").GetComponent<MeshRenderer>().material = skinMateria2;
        }
    }

    public void UnlockRandomSkin() {
        // Checked first, so nothing is collected or spent when the balance is short.
        if(Singleton<GameManager>.Instance.wallet.Amount < 25) {
            return;
        }
        List<SkinData> lockedSkins = new List<SkinData>();
        for(int i = 0; i < skins.Length; i++) {
            if(!skins[i].IsUnlocked) {
                lockedSkins.Add(skins[i]);
            }
        }
        // With every skin unlocked, returns without charging.
        if(lockedSkins.Count == 0) {
            return;
        }
        Singleton<GameManager>.Instance.wallet.Amount -= 25;
        int randomIndex = Random.Range(0, lockedSkins.Count);
        lockedSkins[randomIndex].IsUnlocked = true;
        // Only the holder showing the newly unlocked skin refreshes its icon and lock.
        for(int i = 0; i < skinholders.Count; i++) {
            if(skinholders[i].data == lockedSkins[randomIndex]) {
                skinholders[i].UpdateSkin();
            }
        }
    }
}
