/*
 * Fits an NGUI UIRoot to screens taller than 9:16 by raising its fixed manual height above 720 in
 * proportion. Awake does this once from the real screen size, and ResetSize redoes it for given
 * dimensions; both write the shared static rates.
 */
using UnityEngine;

public class NGUICameraSizeController : MonoBehaviour
{
    public static float ScreenRate = 1;
    public static float ScreenRateVal = 1;

    void Awake() 
    {
        float size = 0.5625f; //9/16
        float temp_height = ((float)Screen.height /(float) Screen.width);

        if (temp_height > size)
        {
            // Rounds the ratio up to one decimal. For example, 1024x768 gives 0.75/0.5625 = 1.333,
            // so ScreenRate is 1.4, ScreenRateVal is 1.333 and manualHeight is 960.
            float CountRate = Mathf.Ceil((temp_height/size) * 10);
            ScreenRate = CountRate/10; 
            ScreenRateVal = temp_height / size;
        }
        else
        {
            ScreenRate = 1f;
        }

        //최초 한번만 유아이를 재설정해준다.
        UIRoot uiRoot = NGUITools.FindInParents<UIRoot>(gameObject);
        uiRoot.scalingStyle = UIRoot.Scaling.FixedSize;
        // Uses the unrounded ratio, so the height grows exactly in proportion to the extra screen
        // height.
        uiRoot.manualHeight = Mathf.RoundToInt(ScreenRateVal * 720);
    }

    // Use this for initialization
    void Start()
    { 
    }

    public void ResetSize(int height,int width)
    {
        UIRoot uiRoot = NGUITools.FindInParents<UIRoot>(gameObject);
        uiRoot.scalingStyle = UIRoot.Scaling.FixedSize;

        float size = 0.5625f; //9/16
        float temp_height = ((float)height / (float)width);

        if (temp_height > size)
        {
            // Unlike Awake, this stores the unrounded ratio in ScreenRate and leaves ScreenRateVal
            // unchanged.
            ScreenRate = temp_height/size;
            uiRoot.manualHeight = Mathf.RoundToInt((temp_height / size) * 720);
        }
        else
        {
            uiRoot.manualHeight = 720;
        }
    }
}
