/*
 * Replaces the id fields on every stored map with object references from the map settings, mode
 * settings, reward and NPC storages. SetInnerLinks therefore needs those storages loaded before it
 * runs, and must run before code reads the linked fields. GetMapBytID is a plain key lookup.
 */
using System.Collections.Generic;
using engine.data;


public sealed class MapDataController
{
    private MapDataController()
    {
    }


    private static MapDataController _instance = null;
    public static MapDataController Get
    {
        get
        {
            return _instance ?? (_instance = new MapDataController());
        }
    }



    public void SetInnerLinks()
    {
        var maps = MapStorageData.Get;
        foreach(var map in maps)
        {
            map.Value.mapData = MapSettingsStorageData.Get.GetObjectByKey(map.Value.mapDataSettingID);
            map.Value.modeSettings = ModeSettingsStorageData.Get.GetObjectByKey(map.Value.modeDataSettingID);

            // The lists are rebuilt on each call, so calling SetInnerLinks again does not
            // duplicate entries. A null id array leaves an empty list.
            map.Value.mapRewards = new List<MapRewardData>();
            if(map.Value.rewardIDs != null)
            {
                foreach(var rewardID in map.Value.rewardIDs)
                {
                    // The lookup result is added as returned, so an unknown id adds whatever
                    // GetObjectByKey gives for it.
                    map.Value.mapRewards.Add(MapRewardStorageData.Get.GetObjectByKey(rewardID));
                }
            }

            map.Value.botListData = new List<NPCData>();
            if(map.Value.botIDs != null)
            {
                foreach(var botID in map.Value.botIDs)
                {
                    map.Value.botListData.Add(NPCDataStorageData.Get.GetObjectByKey(botID));
                }
            }
        };
    }



    public MapData GetMapBytID(int mapId)
    {
        return MapStorageData.Get.GetObjectByKey(mapId);
    }
}
