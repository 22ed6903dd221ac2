using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A place for a chest on a fight map. BonusMapController matches it to a chest group of the map
/// data by groupId and by the object's name, then fills the delay and the chests it may hold.
/// </summary>
public class BonusMapPoint : MonoBehaviour
{
    public string groupId = string.Empty;
    public int delay;
    public List<ChestSpawnData> chestSpawntData = new List<ChestSpawnData>();
}
