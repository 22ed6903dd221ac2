using System.Collections.Generic;
using engine.data;

/// <summary>
/// The indexes (numbered as their callers search them) and the typed getters of the item, patch,
/// league, level and map tables.
/// </summary>
public partial class UserArtikulStorageData
{
    public UserArtikulStorageData()
    {
        // 0: the stack of an artikul id (UserArtikulController).
        AddIndex(new HashUniqueCallbackIndex<int, UserArtikul>((data, index) => data.artikulId));
        // 1: the stacks of an artikul type.
        AddIndex(new ArtikulTypeIndex());
    }

    /// <summary>
    /// The type comes from the catalogue when searched, since user tables may load before it.
    /// </summary>
    private sealed class ArtikulTypeIndex : AbstractIndex<ArtikulType, UserArtikul>
    {
        private readonly List<UserArtikul> _records = new List<UserArtikul>();

        public override void AddObject(UserArtikul data) { _records.Add(data); }
        public override void RemoveObject(UserArtikul data) { _records.Remove(data); }
        public override void UpdateObject(UserArtikul data) { }
        public override void Clear() { _records.Clear(); }

        public override List<UserArtikul> Search(ArtikulType key)
        {
            return _records.FindAll(data =>
            {
                ArtikulData artikul = ArtikulController.Get.GetArtikul(data.artikulId);
                return artikul != null && artikul.artikulType == key;
            });
        }
    }
}

public partial class UserPatchesStorageData
{
    public UserPatchesStorageData()
    {
        // 0: the record of a patch id (UserPatchesController).
        AddIndex(new HashUniqueCallbackIndex<int, UserPatchesData>((data, index) => data.patchId));
    }
}

public partial class LeagueStorageData
{
    public LeagueStorageData()
    {
        // 0: the league of a number (LeagueController).
        AddIndex(new HashUniqueCallbackIndex<int, LeagueData>((data, index) => data.leagueNumber));
    }

    public static new LeagueStorageData Get
    {
        get { return (LeagueStorageData)StorageData<int, LeagueData>.Get; }
    }

    /// <summary>
    /// The highest league number.
    /// </summary>
    public int maxLeague
    {
        get
        {
            int max = 0;
            foreach (LeagueData league in Data.Values)
                max = System.Math.Max(max, league.leagueNumber);
            return max;
        }
    }
}

public partial class LevelStorageData
{
    public LevelStorageData()
    {
        // 0: the records of a level (LevelsController).
        AddIndex(new HashCallbackMultiIndex<int, LevelData>(data => new HashSet<int> { data.level }));
    }
}

public partial class MapStorageData
{
    public static new MapStorageData Get
    {
        get { return (MapStorageData)StorageData<int, MapData>.Get; }
    }

    /// <summary>
    /// The maps by id (MapDataController walks the table).
    /// </summary>
    public Dictionary<int, MapData>.Enumerator GetEnumerator()
    {
        return Data.GetEnumerator();
    }
}
