using UnityEngine;


public class SingleLeagueIntro2 : MonoBehaviour
{
    public SingleLeagueScene scene;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Closing intro page 2 opens intro page 3 through the scene.
    /// </summary>
    private void Close()
    {
        gameObject.SetActive(false);
        scene.Start_Intro3();
    }
}
