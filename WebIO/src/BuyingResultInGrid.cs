/*
 * Empties the list under a grid and resets its scroll view. Awake must run first, because it
 * caches the grid, the parent panel and the draggable panel that the other methods use. Start
 * calls InitItem, which clears all children through deleteAllItem and then repositions the grid.
 */
using UnityEngine;

public class BuyingResultInGrid : MonoBehaviour
{
    UIGrid grid = null;
    UIPanel panel = null;
    UIDraggablePanel draggablePanel = null;

    public BuyingResultInGrid()
    {

    }

    void Awake()
    {
        grid = GetComponent<UIGrid>();
        panel = NGUITools.FindInParents<UIPanel>(this.gameObject);
        draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(this.gameObject);
    }

    // Use this for initialization
    void Start()
    {
        InitItem();
    }

    public void InitItem()
    {
        deleteAllItem();

        if (grid)
        {
            grid.Reposition();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Does nothing when there are no children, so the panel's scroll state is left alone for an
    /// empty list.
    /// </summary>
    public void deleteAllItem()
    {
        int cnt = transform.childCount;
        if (cnt > 0)
        {
            // widgetsAreStatic is switched off while children are destroyed, then set back to the
            // value saved here, so the panel does not treat its widgets as unmoving during the
            // change.
            bool bCheck = panel.widgetsAreStatic;
            panel.widgetsAreStatic = false;

            // Children are walked from the last index down because DestroyImmediate removes each
            // child at once; a forward loop would shift indices and skip every other child.
            for (int i = cnt - 1; i >= 0; i--)
            {
                Transform child = transform.GetChild(i);
                if (child == null)
                    continue;

                GameObject childObj = child.gameObject;
                if (childObj == null)
                    continue;

                NGUITools.DestroyImmediate(childObj);
            }

            // After the list is cleared, the content is pulled back inside the panel bounds, and
            // any running spring is retargeted to the origin so it does not scroll back to an old
            // offset.
            draggablePanel.RestrictWithinBounds(true);

            SpringPanel pSpring = panel.GetComponent<SpringPanel>();
            if (pSpring)
            {
                Vector3 target = pSpring.target;
                target.Set(0, 0, 0);
                pSpring.target = target;
            }

            panel.widgetsAreStatic = bCheck;
        }
    }
}
