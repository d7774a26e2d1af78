/*
 * Forwards a tap on a special-mode stage button to SpecialModeMap, choosing the handler from bRock
 * and myIndex.
 */
using UnityEngine;

public class SpecialModeStageButton : MonoBehaviour {
    public SpecialModeMap specialModeMap;
	public int myIndex;
    public bool bRock;
	void Start () {
	}
	
	void Update () {
	}
    private void ClickStage() {
        if (bRock) {
            // Locked buttons with myIndex of 6000 or more only show localized message 2733 and
            // never reach the obstacle handler.
            if (myIndex > 5999) {
                specialModeMap.OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(2733));
            } else {
                specialModeMap.ClickStageObstacle(myIndex);
            }
        } else {
            specialModeMap.ClickStageButton(myIndex);
        }
    }
}
