/*
 * Shows how the player's attack time was split across the left, middle and right paths, as a
 * percentage, a coloured arrow and a label for each. The first OpenPanel runs InitPanel, which
 * reads the three path times from GameManager and caches percentages, colours, sprite names and
 * target arrow widths; bInit is never cleared, so later opens reuse those values. Every OpenPanel
 * then replays StartAnim: the arrows reset to width 100 and ease out to their targets over 2
 * seconds, while the labels slide in from x -550 to just past the arrow tips. ClosePanel halts all
 * six tweens.
 */
using UnityEngine;

public class GameResultAttackPathPanel : MonoBehaviour {
    public GameResultPanel resultPanel;

    bool bInit = false;
    public UISprite leftArrowSprite;
    public UISprite middleArrowSprite;
    public UISprite rightArrowSprite;
    public UILabel leftLabel;
    public UILabel middleLabel;
    public UILabel rightLabel;

    /// <summary>
    /// Used by GetColor as label effect colours: high above 40 percent, mid from 20 to 40, low
    /// below 20.
    /// </summary>
    Color highColor = new Color(66.0f / 255.0f, 254.0f / 255.0f, 0.0f / 255.0f);
    Color midColor = new Color(254.0f / 255.0f, 239.0f / 255.0f, 0.0f / 255.0f);
    Color lowColor = new Color(254.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f);

    /// <summary>
    /// The left arrow's y and z scale are reused for all three arrows, so all three share its
    /// height and depth.
    /// </summary>
    Vector3 baseLeftArrowScale = Vector3.zero;
    Vector3 leftDestScale = Vector3.zero;
    Vector3 middleDestScale = Vector3.zero;
    Vector3 rightDestScale = Vector3.zero;

    void Start() {

    }

    void Update() {

    }

    /// <summary>
    /// Initialisation happens only once, but the animation restarts on each call.
    /// </summary>
    public void OpenPanel() {
        if (bInit == false) {
            InitPanel();
        }
        StartAnim();
    }

    /// <summary>
    /// Tweens are stopped where they are; scales and positions are not reset, and the next
    /// OpenPanel resets them in StartAnim.
    /// </summary>
    public void ClosePanel() {
        iTween.Stop(leftArrowSprite.gameObject);
        iTween.Stop(middleArrowSprite.gameObject);
        iTween.Stop(rightArrowSprite.gameObject);
        
        iTween.Stop(leftLabel.gameObject);
        iTween.Stop(middleLabel.gameObject);
        iTween.Stop(rightLabel.gameObject);
    }

    void InitPanel() {
        bInit = true;

        GameManager gm = GameManager.Instance;

        // Total of the three path times, used as the denominator for each share.
        float totalAttackTime = gm.myLeftAttackPathTime + gm.myMiddleAttackPathTime + gm.myRightAttackPathTime;

        // If all three path times are zero, totalAttackTime is zero and every share is shown as 0.
        int leftPercent = totalAttackTime > 0.0f ? (int)(gm.myLeftAttackPathTime / totalAttackTime * 100.0f) : 0;
        int midPercent = totalAttackTime > 0.0f ? (int)(gm.myMiddleAttackPathTime / totalAttackTime * 100.0f) : 0;
        // Right takes the remainder so the three shares add to 100 whenever any time was recorded;
        // truncation error lands here, e.g. 33.9/33.9/32.2 becomes 33/33/34.
        int rightPercent = totalAttackTime > 0.0f ? 100 - leftPercent - midPercent : 0;

        // Colour and sprite use the same thresholds, so a label and its arrow always agree.
        leftLabel.effectColor = GetColor(leftPercent);
        middleLabel.effectColor = GetColor(midPercent);
        rightLabel.effectColor = GetColor(rightPercent);

        leftArrowSprite.spriteName = GetSpriteName(leftPercent);
        middleArrowSprite.spriteName = GetSpriteName(midPercent);
        rightArrowSprite.spriteName = GetSpriteName(rightPercent);

        // Each path has its own localized format string, with the percent passed as the argument.
        leftLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(904), leftPercent);
        middleLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(905), midPercent);
        rightLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(906), rightPercent);

        // On the first open this runs before StartAnim changes the scale, so it captures the scale
        // set up in the scene.
        baseLeftArrowScale = leftArrowSprite.gameObject.transform.localScale;
        // Target width is 200 plus 6.5 per percent, e.g. 30 percent gives 200 + 650 * 0.3 = 395.
        leftDestScale = new Vector3(GetScaleSize(leftPercent), baseLeftArrowScale.y, baseLeftArrowScale.z);
        middleDestScale = new Vector3(GetScaleSize(midPercent), baseLeftArrowScale.y, baseLeftArrowScale.z);
        rightDestScale = new Vector3(GetScaleSize(rightPercent), baseLeftArrowScale.y, baseLeftArrowScale.z);
    }

    void StartAnim() {
        // Start width of 100 is below the smallest possible target of 200, so every arrow grows.
        float minX = 100.0f;

        leftArrowSprite.gameObject.transform.localScale = new Vector3(minX, baseLeftArrowScale.y, baseLeftArrowScale.z);
        middleArrowSprite.gameObject.transform.localScale = new Vector3(minX, baseLeftArrowScale.y, baseLeftArrowScale.z);
        rightArrowSprite.gameObject.transform.localScale = new Vector3(minX, baseLeftArrowScale.y, baseLeftArrowScale.z);

        iTween.ScaleTo(leftArrowSprite.gameObject, iTween.Hash("scale", leftDestScale, "easeType", "easeOutQuint", "time", 2.0f, "islocal", true));
        iTween.ScaleTo(middleArrowSprite.gameObject, iTween.Hash("scale", middleDestScale, "easeType", "easeOutQuint", "time", 2.0f, "islocal", true));
        iTween.ScaleTo(rightArrowSprite.gameObject, iTween.Hash("scale", rightDestScale, "easeType", "easeOutQuint", "time", 2.0f, "islocal", true));

        float minLabelX = -550;

        leftLabel.gameObject.transform.localPosition = new Vector3(minLabelX, leftLabel.gameObject.transform.localPosition.y, leftLabel.gameObject.transform.localPosition.z);
        middleLabel.gameObject.transform.localPosition = new Vector3(minLabelX, middleLabel.gameObject.transform.localPosition.y, middleLabel.gameObject.transform.localPosition.z);
        rightLabel.gameObject.transform.localPosition = new Vector3(minLabelX, rightLabel.gameObject.transform.localPosition.y, rightLabel.gameObject.transform.localPosition.z);

        // One anchor, taken from the left arrow, is shared by all three labels, so the arrows are
        // assumed to be aligned in x.
        float minDestX = leftArrowSprite.gameObject.transform.localPosition.x - 110.0f;

        // A label stops at the arrow tip but never closer than 285 to the anchor: 10 percent gives
        // a width of 265, so 285 is used; 50 percent gives 525.
        float destX = Mathf.Max(minDestX + 285.0f, minDestX + leftDestScale.x);       
        iTween.MoveTo(leftLabel.gameObject, iTween.Hash("position", new Vector3(destX, leftLabel.gameObject.transform.localPosition.y, leftLabel.gameObject.transform.localPosition.z), "easeType", "easeOutQuint", "time", 2.0f, "islocal", true));

        destX = Mathf.Max(minDestX + 285.0f, minDestX + middleDestScale.x);    
        iTween.MoveTo(middleLabel.gameObject, iTween.Hash("position", new Vector3(destX, middleLabel.gameObject.transform.localPosition.y, middleLabel.gameObject.transform.localPosition.z), "easeType", "easeOutQuint", "time", 2.0f, "islocal", true));

        destX = Mathf.Max(minDestX + 285.0f, minDestX + rightDestScale.x);
        iTween.MoveTo(rightLabel.gameObject, iTween.Hash("position", new Vector3(destX, rightLabel.gameObject.transform.localPosition.y, rightLabel.gameObject.transform.localPosition.z), "easeType", "easeOutQuint", "time", 2.0f, "islocal", true));
    }

    /// <summary>
    /// Exactly 40 counts as mid and exactly 20 as mid; 19 and below is low.
    /// </summary>
    Color GetColor(int percent) {
        if (40 < percent) {
            return highColor;
        }

        if (20 <= percent) {
            return midColor;
        }

        return lowColor;
    }

    string GetSpriteName(int percent) {
        if (40 < percent) {
            return "Attack_Path_GreenArrow";
        }

        if (20 <= percent) {
            return "Attack_Path_YellowArrow";
        }

        return "Attack_Path_RedArrow";
    }

    /// <summary>
    /// Maps 0 to 100 percent onto widths from 200 to 850.
    /// </summary>
    float GetScaleSize(int percent) {
        float maxLimit = 650;
        return 200.0f + maxLimit * percent * 0.01f;
    }
}
