/*
 * Holds a card's dock back-reference and its timeline entry index.
 */
using UnityEngine;

public class TimeLineDockCardButton : MonoBehaviour 
{
	[HideInInspector]
	public TimeLineDock timelineDock;
	public int myIndex;
}
