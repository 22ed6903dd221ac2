/*
 * Empty MonoBehaviour component with only an explicit parameterless constructor.
 */
using UnityEngine;
using engine.unity;
using engine.helpers;

public class UIInit : MonoBehaviour
{
    public UIInit()
    { }
}
