using UnityEngine;

/// <summary>
/// Wears the path level player's skin as its first child, the model.
/// </summary>
public class SkinSelected : MonoBehaviour
{
    // The skin saved as "SelectedSkin1" goes on when a level starts.
    void Start()
    {
        foreach (SkinData1 skin in Shop1.instance.skins)
        {
            if (PlayerPrefs.GetString("SelectedSkin1", "1") == skin.name)
            {
                SetSkin(skin);
            }
        }
    }

    /// <summary>
    /// An instance of the skin's prefab takes the place of the model before.
    /// </summary>
    public void SetSkin(SkinData1 skin)
    {
        Transform model = transform.GetChild(0);
        GameObject newModel = Instantiate(skin.prefab, model.position, model.rotation, transform);
        newModel.transform.SetAsFirstSibling();
        newModel.SetActive(model.gameObject.activeSelf);
        model.SetParent(null);
        Destroy(model.gameObject);
    }
}
