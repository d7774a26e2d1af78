/*
 * Component whose two private methods change no state: every case of CupLeagueResultSimulation
 * only breaks, and CupLeagueResultType has an empty body.
 */
using UnityEngine;
using PacketLib;
using ChaGuPacketLib;
using ChaGuPacketLib.PktStruct;

public class CupLeagueResult : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void CupLeagueResultSimulation(int round)
    {
        switch (round)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                break;
        }
    }

    private void CupLeagueResultType(int type)
    {
    }
}
