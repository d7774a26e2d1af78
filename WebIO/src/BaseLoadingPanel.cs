/*
 * Registers itself as SceneManager's baseLoadingPanel on Start and hides basePanelObj until
 * OpenPanel, and on destroy it unregisters only if still registered and SceneManager is not being
 * torn down.
 */
using UnityEngine;

public class BaseLoadingPanel : MonoBehaviour
{
    public GameObject basePanelObj;

    void Start()
    {
        SceneManager.Instance.baseLoadingPanel = this;
        basePanelObj.SetActive(false);
    }

    void OnDestroy()
    {
        if (!SceneManager.destroyThis && SceneManager.Instance.baseLoadingPanel == this)
        {
            SceneManager.Instance.baseLoadingPanel = null;
        }
    }

    public void OpenPanel()
    {
        basePanelObj.SetActive(true);
    }

    public void ClosePanel()
    {
        basePanelObj.SetActive(false);
    }
}
