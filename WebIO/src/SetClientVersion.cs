/*
 * Sets the shared client version in GameManager to the value 10.
 */
using UnityEngine;

public class SetClientVersion : MonoBehaviour
{	    
    public static void SetClienVersion()
    {
        GameManager.clientVersion.v = 10L;
    }
}
