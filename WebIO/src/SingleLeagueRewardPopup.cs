/*
 * Shows the reward list as a scrolling window of five reusable row objects. The rows are created
 * under columnParent in Awake and laid out and filled in Start. Every frame, Update turns the
 * dragged parent's height into a count of rows scrolled past, then shifts and refills the five
 * rows to cover the entries now in view. Entries appear in reverse list order, so the last entry
 * sits at the top. On each enable it also shows the multi-set deck tooltip when effect type 2 or
 * 15 is active.
 */
using UnityEngine;

public class SingleLeagueRewardPopup : MonoBehaviour {
    public const float COLUMN_OFFSET = 117.0f;
    public Transform columnParent;
    public UIDraggablePanel draggablePanel;
		private MultiSetDeckTooltip multiSetDeckTooltip;

    private SingleLeagueRewardClass[] mRewardColumns;
    private int mPrevPassCount;
    private Vector3 mBaseColumnPosition;

    /// <summary>
    /// Rows are created in Awake so they exist before Start lays them out; if the prefab fails to
    /// load, every slot stays null.
    /// </summary>
    void Awake() {
        mBaseColumnPosition = Vector3.zero;
        mRewardColumns= new SingleLeagueRewardClass[5];
        GameObject res = Resource.Load<GameObject>("Prefabs/SingleLeagueMode/SingleLeagueRewardClass");
        if(res != null) {
            for(int i = 0; i < 5; i++) {
                var obj = Instantiate(res) as GameObject;
                Transform objTransform = obj.transform;
                objTransform.parent = columnParent;
                objTransform.localScale = Vector3.one;
                objTransform.localRotation = Quaternion.identity;
                objTransform.localPosition = Vector3.zero;

                mRewardColumns[i] = obj.GetComponent<SingleLeagueRewardClass>();
            }
        }
    }

    void Start() {
        for(int i = 0; i < 5; i++) {
            if(mRewardColumns[i] != null) {
                // Row i sits at y = 117 - i*159, e.g. row 2 at -201, and shows entry count-1-i, so
                // row 0 holds the last entry of the list.
                mRewardColumns[i].cachedTransform.localPosition = new Vector3(0.0f, (COLUMN_OFFSET - (i * SingleLeagueRewardClass.HEIGHT)), 0.0f);
                mRewardColumns[i].classNum = (GameManager.Instance.singleLeaguIntroRewardList.Count - 1) - i;
            }
        }
        if(mRewardColumns[0] != null) {
            mBaseColumnPosition = mRewardColumns[0].cachedTransform.localPosition;
        }
        // Zero matches the layout just applied, so Update does nothing until the list has scrolled
        // at least one full row height.
        mPrevPassCount = 0;

    }

    void OnEnable() {
		CheckMultiDeckEffect();
	}

    // drag 중에 position을 proportion하게 방출해주는 기능이 없기 때문에.. 갱신해주는 매 프레임마다 체크 후 테이블을 변경 -_- 
    void Update() {
        // This is the height scrolled past the first row, and dividing by the row height truncates
        // toward zero. For example, a parent y of 500 gives 383, 383/159 = 2.4 and a passCount of
        // 2, while any height above -159 yields 0.
        float height = columnParent.localPosition.y - COLUMN_OFFSET;
        int passCount = (int)(height / (int)SingleLeagueRewardClass.HEIGHT);
        // Negative and unchanged counts skip the work, so rows are moved and refilled only when a
        // row boundary is crossed.
        if(passCount < 0 || passCount == mPrevPassCount) {
            return;
        }
        mPrevPassCount = passCount;

        GameManager gm = GameManager.Instance;
        for(int i = 0; i < mRewardColumns.Length; i++) {
            // Row i covers the entry passCount+i places from the end; rows past the end of the
            // list are hidden and parked at the first row's starting position.
            if((i + passCount) < gm.singleLeaguIntroRewardList.Count) {
                float columnHeight = COLUMN_OFFSET - (((passCount + i)) * SingleLeagueRewardClass.HEIGHT);
                mRewardColumns[i].gameObject.SetActive(true);
                mRewardColumns[i].cachedTransform.localPosition = new Vector3(0.0f, columnHeight, 0.0f);
                mRewardColumns[i].classNum = (gm.singleLeaguIntroRewardList.Count - (i + passCount)) - 1;
            }
            else {
                mRewardColumns[i].gameObject.SetActive(false);
                mRewardColumns[i].cachedTransform.localPosition = mBaseColumnPosition;
            }
        }
        // The draggable panel is refreshed once per boundary crossing, after all five rows have
        // been moved and switched on or off.
        draggablePanel.panel.Refresh();
    }

		/// <summary>
		/// This is the same logic as the intro panel's tooltip but placed at (-350, -315); the
		/// tooltip is created once and reopened on each enable with one or both explanations.
		/// </summary>
		private void CheckMultiDeckEffect() {
				GameManager.MultiSetDeckTable multi0MultiSetDeckTable = null;
				GameManager.MultiSetDeckTable multi15MultiSetDeckTable = null;

				multi0MultiSetDeckTable = GameManager.Instance.GetMyActiveMultiSetDeckByEffectType(2);
				multi15MultiSetDeckTable = GameManager.Instance.GetMyActiveMultiSetDeckByEffectType(15);

				if (multi0MultiSetDeckTable != null || multi15MultiSetDeckTable != null) {
						if (multiSetDeckTooltip == null) {
								GameObject res = Resource.Load<GameObject>("Prefabs/CommonPopup/MultiSetDeckTooltipPanel");
								if (res != null) {
										var obj = Instantiate(res) as GameObject;
										obj.transform.parent = this.transform;
										obj.transform.localPosition = new Vector3(-350f, -315f, -2f);
										obj.transform.localScale    = Vector3.one;
										obj.transform.localRotation = Quaternion.identity;

										multiSetDeckTooltip = obj.GetComponent<MultiSetDeckTooltip>();
								}
						}

						if (multiSetDeckTooltip != null) {
							string desc = string.Empty;
							if (multi0MultiSetDeckTable != null && multi15MultiSetDeckTable != null) {
								desc = string.Format("{0}\n{1}", multi0MultiSetDeckTable.function_explanation, multi15MultiSetDeckTable.function_explanation);
							} else if (multi0MultiSetDeckTable != null) {
								desc = multi0MultiSetDeckTable.function_explanation;
							} else if (multi15MultiSetDeckTable != null) {
								desc = multi15MultiSetDeckTable.function_explanation;
							}

							multiSetDeckTooltip.OpenTooltip(desc, MultiSetDeckTooltip.Align.NONE);
						}
				}
		}

    public void Close() {
        gameObject.SetActive(false);
    }
}
