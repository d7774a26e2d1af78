/*
 * Quit confirmation dialog that registers itself with EscapeEventManager at Start; OK quits the
 * application and Cancel just hides it.
 */
using UnityEngine;

public class QuitGamePopup : MonoBehaviour
{
    void Start()
    {
		EscapeEventManager.Instance.AddQuitGamePopup(this);
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        if(gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    private void ClickOk()
    {
        Debug.Log("Application quit");
        Application.Quit();
        Close();
    }

    private void ClickCancel()
    {
        Close();
    }
}
