using System.Collections.Generic;
using engine.data;

/// <summary>
/// The secondary indexes of the tables, numbered as their callers search them.
/// </summary>
public partial class LevelStorageData
{
    public LevelStorageData()
    {
        // 0: the records of a level (LevelsController).
        AddIndex(new HashCallbackMultiIndex<int, LevelData>(data => new HashSet<int> { data.level }));
    }
}
