/*
 * Keeps pause bookkeeping for the game clock. A stopTime of 0 or more means paused, and pause and
 * resume are no-ops when already in that state. resume adds the paused span to subTime. The Unity
 * time scale is frozen only in single minimap mode, which is why the coroutine overload waits on
 * real time.
 */
using System.Collections;
using UnityEngine;

public class MTime
{
    public static float time;//sec
    public static float deltaTime;
    public static float stopTime;
    public static float subTime;
    public static float skipTime;

    static public float timeScale = 1.0f;

    static public void pause()
    {
		if (stopTime >= 0.0f)
			return;

        deltaTime = 0.0f;
		stopTime = Time.time;

        if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
            Time.timeScale = 0.0f;
    }

    static public void resume()
    {
		if (stopTime < 0.0f)
			return;

		// Example: paused at Time.time 20.0 and resumed at 23.5, subTime grows by 3.5.
		subTime += Time.time - stopTime;
		stopTime = -1.0f;

        if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
            Time.timeScale = 1.0f * GameManager.Instance.GetCurrentGameSpeed();
    }

	static public void slow(float rate)
	{
		timeScale = rate;
	}

    static public IEnumerator pause(float delay)
    {
        float starttime = Time.realtimeSinceStartup;

        pause();

        while (Time.realtimeSinceStartup < starttime + delay)
        {
            yield return 0;
        }

        resume();
    }
}
