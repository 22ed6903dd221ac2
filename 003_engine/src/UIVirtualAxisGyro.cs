/*
 * Each frame writes the device's sideways acceleration, Input.acceleration.x times sensitivity, to
 * a virtual axis that is registered on every enable.
 */
using UnityEngine;
using engine.input;

public class UIVirtualAxisGyro : MonoBehaviour
{
    public KeyInput typeButton;
    public VirtualInputAxis virtAxis;
    public float sensitivity = 1f;

    void OnEnable()
    {
        this.virtAxis = VirtualInputController.RegisterVirtualAxis(new VirtualInputAxis((int)this.typeButton));
    }

    void Update()
    {
        this.virtAxis.Update(Input.acceleration.x * this.sensitivity, 1f);
    }
}
