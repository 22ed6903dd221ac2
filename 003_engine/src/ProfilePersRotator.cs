/*
 * Spins the profile character about its vertical axis in response to horizontal drags.
 */
using engine.unity;
using UnityEngine;

public class ProfilePersRotator : MonoBehaviour {

    public Transform pers;

    protected void OnDrag(Vector2 delta)
    {
        Vector3 e = pers.localEulerAngles;
        // A delta.x of -20 raises the Y angle by 10 degrees; the other angles stay as they were.
        e.y -= delta.x * 0.5f;
        pers.localRotation = Quaternion.Euler(e);
    }
}
