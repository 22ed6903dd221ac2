/// <summary>
/// Lazily created singleton that returns the first level record matching the given level in search
/// field 0.
/// </summary>
public sealed class LevelsController
{
	private LevelsController()
	{
	}


	private static LevelsController _instance = null;
	public static LevelsController Get
	{
		get
		{
			return _instance ?? (_instance = new LevelsController());
		}
	}


    public LevelData GetLevelDataByLevel(int level)
    {
        return LevelStorageData.Get.Search<int>(0, level)[0];
    }
}
