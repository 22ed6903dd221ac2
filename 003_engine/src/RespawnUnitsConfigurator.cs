/*
 * Marks a respawn point with the MapRespawnType that RespawnUnitsController uses to sort it.
 */
using UnityEngine;

public class RespawnUnitsConfigurator : MonoBehaviour
{
    [SerializeField]
    public MapRespawnType RespawnType;
}
