/*
 * Temporary tip that closes itself once its show time passes; a showTime of -1 means no tip is
 * pending.
 */
using UnityEngine;

public class Tips : MonoBehaviour
{
    float showTime = -1.0f;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.activeSelf && showTime < Time.time)
        {
            CloseTips();
        }
    }

    public void OpenFixingTips(float delayTime = 2.0f)
    {
        // A second open while a tip is showing is ignored, so the original close time stands.
        if (showTime != -1.0f)
        {
            return;
        }

        showTime = Time.time + delayTime;

        gameObject.SetActive(true);
    }

    public void CloseTips()
    {
        showTime = -1.0f;
        gameObject.SetActive(false);
    }
}
