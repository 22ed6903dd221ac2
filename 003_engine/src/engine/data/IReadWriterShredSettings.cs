/*
 * Keeps a key/value settings dictionary that loads itself lazily and is persisted through one or
 * more read-writer backends. One backend is a UTF-8 JSON file at PathToDir/FileName and the other
 * is a PlayerPrefs string keyed by FileName. The first GetValue or SetValue calls Load, which runs
 * the read-writers in array order, marks the store loaded and then calls InternalInit, whose
 * default writes the data straight back. Each SetValue dispatches the changed key as an event. The
 * backends catch and drop every exception, so callers never see a storage error.
 */
using System.IO;
using System.Text;
using UnityEngine;
using engine.events;
using engine.helpers;

namespace engine.data
{

    public abstract class IReadWriterShredSettings
    {

	    protected	BaseSharedSettings	_settings;

	    public	abstract void	Save();
	    public	abstract void	Load();


        protected IReadWriterShredSettings(BaseSharedSettings settings)
	    {
            _settings = settings;

			if(_settings == null)
				return;
		}		
    }

    public sealed class JSONReadWriterSharedSettings : IReadWriterShredSettings
    {
		private string		FullFilePath	
		{
			get{
				string	fileName		= _settings.FileName;
				string	filePath		= _settings.PathToDir;
				return Path.Combine(filePath, fileName);
			}
		}

		public JSONReadWriterSharedSettings(BaseSharedSettings settings) : base(settings)
		{
		}

	    public override void Save()
	    {
		    try{
			    File.WriteAllText(FullFilePath, _settings._data.ToJSON(), Encoding.UTF8);
		    } catch(System.Exception) { }
		}

		public override void Load()
	    {
		    try{
				if(!File.Exists(FullFilePath))
					return;
			    _settings._data.ParseJSON(File.ReadAllText(FullFilePath, Encoding.UTF8));
		    } catch(System.Exception) { }
		}
	}

    public sealed class PlayerPrefsWriterSharedSettings : IReadWriterShredSettings
    {
		private string  FieldName
		{
			get{
				return _settings.FileName;
			}
		}
		public PlayerPrefsWriterSharedSettings(BaseSharedSettings settings) : base(settings)
		{
		}
		
		public override void Save()
		{
			try{
				PlayerPrefs.SetString(FieldName, _settings._data.ToJSON());
				PlayerPrefs.Save();
			} catch(System.Exception) { }
		}
		
		public override void Load()
		{
			try{
				string _fieldName = FieldName;
				if(!PlayerPrefs.HasKey(_fieldName))
					return;
				_settings._data.ParseJSON(PlayerPrefs.GetString(_fieldName)); 
			} catch(System.Exception) { }
		}
	}

	public class BaseSharedSettings : BaseEvent
	{
		
		/// <summary>
		/// Subclasses must fill this before the first read, write or save, because Save and Load
		/// hand it to Array.ForEach, which throws on a null array.
		/// </summary>
		protected IReadWriterShredSettings[] _listReadWriters;
		
		private bool    _loaded;

		internal DictionarySerialize _data = new DictionarySerialize();

		public virtual string FileName       { get { return string.Empty; } set { } }
		public virtual string PathToDir      { get { return string.Empty; } set { } }

		public string FullFilePath => Path.Combine(PathToDir, FileName);


		public T GetValue<T>(string key)
		{
			return GetValue<T>(key, default(T));
		}
		
		public T GetValue<T>(string key, T defaultValue)
		{
			if(!_loaded)
				Load();
			object val = _data[key];
			if(val == null)
				return defaultValue;
			// The stored value is converted with Convert.ChangeType, so a number stored as long
			// can be read back as int. A null entry returns the given default instead.
			return (T)System.Convert.ChangeType(val, typeof(T));
		}
		
		public void SetValue<T>(string key, T val, bool save = false)
		{
			if(!_loaded)
				Load();
			
			_data[key] = val;
			if(save)
				Save();
			
			this.Dispatch(key);
		}
		
		public virtual void Save()
		{
            System.Array.ForEach(_listReadWriters, delegate(IReadWriterShredSettings readWriter) {
                readWriter.Save();
            });
		}
		
		protected virtual void Load()
		{
            System.Array.ForEach(_listReadWriters, delegate(IReadWriterShredSettings readWriter) {
                readWriter.Load();
            });
			
			// The flag is set before InternalInit so that an override which reads or writes values
			// there does not re-enter Load.
			_loaded = true;

            // Initialize new fields here
			InternalInit();
		}
		
		protected virtual void InternalInit()
		{
			Save();
		}
		
	}
}
