/*
 * Stretches this object's height to span the root height plus the gap between two marker
 * transforms, once at Start or whenever Scale is called.
 */
using UnityEngine;

public class SpriteScale : MonoBehaviour
{
    public Transform tfTopLefTeamDummy;
    public Transform tfBottomLeftTeamDummy;

    // Use this for initialization
    void Start ()
    {
        Scale();
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void Scale()
    {
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        Vector3 scl = gameObject.transform.localScale;
        // Example: manualHeight 640, bottom y -300 and top y 280 give 640 + 300 + 280 + 10 = 1230.
        // A UIRoot must exist among the parents.
        scl.y = (root.manualHeight - tfBottomLeftTeamDummy.localPosition.y) + tfTopLefTeamDummy.localPosition.y + 10;
        gameObject.transform.localScale = scl;
    }
}
