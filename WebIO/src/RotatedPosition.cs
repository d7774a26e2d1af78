/*
 * Rotates this object around the z axis as a slider moves.
 */
using UnityEngine;

public class RotatedPosition : MonoBehaviour {
 
    Transform cachedTransform = null;
 
    public void Awake () {
        if ( cachedTransform == null) {
            cachedTransform = transform;
        }
    }
 
    public void OnSliderChange (float stepValue) {
        if (cachedTransform != null) {
            // A value of 0.25 gives -90 degrees, and 1 gives one whole turn.
            cachedTransform.rotation = Quaternion.AngleAxis (-stepValue * 360.0f, Vector3.forward);
        }
    }
}
