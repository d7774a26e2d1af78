/*
 * Forwards a click on this card to the timeline dock with its own index.
 */
using UnityEngine;

public class TimeLineDockCardButton : MonoBehaviour {

	public TimeLineDock timelineDock;
	public int myIndex;

	void ClickCard()
	{
		timelineDock.ClickCard(myIndex);
	}
}
