using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A progress bar on an Image, filled by current / max.
/// </summary>
public class Stat : MonoBehaviour
{
    private Image content;
    private float myMaxValue;
    private float myCurrentValue;

    public float MyCurrentValue
    {
        get
        {
            return myCurrentValue;
        }
        set
        {
            myCurrentValue = value;
            content.fillAmount = myCurrentValue / myMaxValue;
        }
    }

    private void Awake()
    {
        content = GetComponent<Image>();
    }

    public void Initialize(float currentValue, float maxValue)
    {
        myMaxValue = maxValue;
        MyCurrentValue = currentValue;
    }
}
