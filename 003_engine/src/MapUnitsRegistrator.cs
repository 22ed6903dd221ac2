/*
 * Registers its GameObject with MapUnitsController while enabled and unregisters it while
 * disabled, so toggling the object registers it again. UnitType states which kind of map unit it
 * is.
 */
using UnityEngine;

using engine.unity;

public class MapUnitsRegistrator : MonoBehaviour
{
    [SerializeField]
    public MapUnitsType UnitType;

    private PlayerComponents playerComponents;

    public bool IsPlayer
    {
        get
        {
            // MY_PLAYER and MY_COMMAND_PLAYER both count as a player.
            return this.UnitType == MapUnitsType.MY_PLAYER || this.UnitType == MapUnitsType.MY_COMMAND_PLAYER;
        }
    }

    private void OnEnable()
    {
        playerComponents = this.GetComponent<PlayerComponents>();
        this.RegisterPlayer();
    }

    private void OnDisable()
    {
        MapUnitsController.Get.UnregistrationUnitOnMap(this.gameObject);
    }

    private void RegisterPlayer()
    {
        MapUnitsController.Get.RegistrationUnitOnMap(this.gameObject);
    }
}
