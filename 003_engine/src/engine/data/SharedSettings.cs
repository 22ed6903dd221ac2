/*
 * Lazily builds a single settings object and gives its base class two read-writers, both bound to
 * this instance: the JSON one first and the PlayerPrefs one second. The file name and the
 * persistentDataPath folder tell the base class where the JSON file lives.
 */
using engine.data;
using UnityEngine;

/// <summary>
/// The game's shared settings: a JSON file in persistentDataPath, mirrored in PlayerPrefs.
/// </summary>
public sealed class SharedSettings : BaseSharedSettings
{
    #region static

    private static SharedSettings _instance;

    public static SharedSettings Get
    {
        get { return _instance ?? (_instance = new SharedSettings()); }
    }

    #endregion

    private SharedSettings()
    {
        _listReadWriters = new IReadWriterShredSettings[]
        {
            new JSONReadWriterSharedSettings(this),
            new PlayerPrefsWriterSharedSettings(this)
        };
    }

    public override string FileName
    {
        get { return "shared_settings.json"; }
    }

    public override string PathToDir
    {
        get { return Application.persistentDataPath; }
    }
}
