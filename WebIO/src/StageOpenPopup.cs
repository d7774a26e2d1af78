using UnityEngine;

/// <summary>
/// This is a simple popup that is opened and closed only by toggling its GameObject.
/// </summary>
public class StageOpenPopup : MonoBehaviour {
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void Open() {
        gameObject.SetActive(true);
    }

    public void Close() {
        gameObject.SetActive(false);
    }
}
