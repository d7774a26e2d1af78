/*
 * Holds formation and team state as public fields: the formation string with a 433 default, ten
 * formation flags, eleven card slots and eleven ability records. Start resets the flags to false
 * and the card slots to null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ForMationSet : MonoBehaviour
{
	public string stFormation = "";
	public string stFormationDefault = "433";
	public int nCount = 0;
	public bool[] bFormation = new bool[10];
	public bool formationCheck = false;
	public float fTempHeight = 60;
	
	public List<uint> myTeamIndexList = new List<uint>();
	public GameManager.PlayerInfo[] gamePlayMyTeamCardList = new GameManager.PlayerInfo[11];
	
	public struct Ability
	{
		public float Shoot;
		public float Passing;
		public float Defensive;
		public float Speed;
		public float Stamina;
		public float Dribble;
		public float Catch;
		public float Dribble_Catch;
	}
	
	public Ability[] myTeamPlayerAbility = new Ability[11];	
	
	void Start()
	{
		for(int i=0; i<10; i++) {
			bFormation[i] = false;
		}
		for(int i=0; i<11; i++)
		{
			gamePlayMyTeamCardList[i] = null;	
		}
	}
	
	void Update()
	{
	}
}
