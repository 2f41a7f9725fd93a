/*
 * Fills a countdown image while the continue offer is on screen. The NoThanks button appears at
 * half full, and a full image switches to the lose panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeAdsContinue : MonoBehaviour
{
    private float startWaitTime = 0.01f;
    private float waitTime;
    public GameObject NoThanks;
    public Image Timer;
    void Start()
    {
        waitTime = startWaitTime;
    }

    // Update is called once per frame
    void Update()
    {
        if (waitTime <= 0)
        {
            // The image gains at most one 0.003 step per frame, so filling from 0 takes 334 steps.
            // Image clamps fillAmount to 1, which lets the equality check below become true.
            Timer.fillAmount += 0.003f;
            waitTime = startWaitTime;
        }
        waitTime -= Time.deltaTime;
        if (Timer.fillAmount >= 0.5f)
        {
            NoThanks.SetActive(true);
        }
        if (Timer.fillAmount == 1f)
        {
            GameManager1.instance.LosePanel.SetActive(true);
            GameManager1.instance.ContinuePanel.SetActive(false);
        }
        
    }
}
