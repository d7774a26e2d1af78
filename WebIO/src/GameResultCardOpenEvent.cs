/*
 * Holds a card index, an item code and an item count, plus a reference to the final result panel,
 * for other code to set or read.
 */
using UnityEngine;

public class GameResultCardOpenEvent : MonoBehaviour {
    public int cardIndex;
    public int itemCode;
    public int itemCount;

    public GameResultFinalResultPanel gameResultFinalResultPanel;

    void Start() {
    }

    void Update() {

    }

    public void BoxOpenPanel_CardChange() {
    }
}
