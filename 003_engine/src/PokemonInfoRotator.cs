/*
 * Turns a model about its vertical axis as the user drags horizontally.
 */
using UnityEngine;

public class PokemonInfoRotator : MonoBehaviour {

    public Transform mon;

    private void OnDrag(Vector2 delta)
    {
        if (mon == null)
        {
            return;
        }

        Vector3 e = mon.localEulerAngles;
        // Half a degree per unit of horizontal drag: a delta.x of 10 lowers the Y angle by 5
        // degrees, leaving X and Z as they were.
        e.y -= delta.x * 0.5f;
        mon.localRotation = Quaternion.Euler(e);
    }
}
