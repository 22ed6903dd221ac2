using System.Collections.Generic;
using engine.data;
using engine.events;
using engine.filesystem;
using engine.helpers;
using engine.logger;
using engine.operations;
using ProtoBuf;
using UnityEngine;


namespace engine.data
{

	/// <summary>
	/// Контроллер хранилищ данных
	/// </summary>
	public sealed class StorageController : BaseEvent
	{
		/// <summary>
		/// Статусы события
		/// </summary>
		public enum StatusEvent
		{
			LOADING_DATA,           // Идет загрузка данных (из cetrain облака или preloaded)
			LOADING_DATA_COMPLETE,  // Загрузка данных завершена успешно
			LOADING_DATA_ERROR,     // Ошибка при загрузке данных

			INIT_DATA,              // Идет инициализация хранилищ
			INIT_DATA_COMPLETE,     // Инициализация хранилищ завершена
			INIT_DATA_ERROR,        // Ошибка при инициализации хранилищ
		}

        #region static
		private static StorageController _instance;
		#endregion
		
		private bool _createStoragesResult = false;

		/// <summary>
		/// Провайдер хранения и загрузки данных из SQLite
		/// </summary>
		public StorageDataSQLLiteProvider StorageDataSQLiteProvider = new StorageDataSQLLiteProvider();

		/// <summary>
		/// Провайдер хранения и загрузки данных из protobuf
		/// </summary>
		private StorageDataProtobufProvider _storageDataProtobufProvider = new StorageDataProtobufProvider();

		/// Хранилище созданных экземпляров сторейджей
		private Dictionary<System.Type, IStorageData> _mapStoragesData = new Dictionary<System.Type, IStorageData>();

		///-----------------------------------
		///-- public
        /// <summary>
        /// Геттер инстанса
        /// </summary>
        public static StorageController Get
        {
        	get { return _instance ?? (_instance = new StorageController()); }
        }


		/// <summary>
		/// Конструктор
		/// </summary>
		StorageController()
		{
			// Constructor
		}


		/// <summary>
		/// Инициализация
		/// </summary>
		public void Init(string dataFolder, string schemeFileName, string deployVersion)
		{
			LoadingRefData(dataFolder, schemeFileName, deployVersion);
		}
		
		
		///-----------------------------------
		///-- private
		/// <summary>
		/// Начало загрузки данных из внешних источников (preloading, cetrain cloud или любой другой)
		/// </summary>
		private void LoadingRefData(string dataFolder, string schemeFileName, string deployVersion)
		{
			// The guard keeps repeated Init calls from subscribing the handler twice and running
			// storage setup twice.
			if(!Contains(LoadingRefDataComplete, StatusEvent.LOADING_DATA_COMPLETE))
				Subscribe(LoadingRefDataComplete, StatusEvent.LOADING_DATA_COMPLETE);
						
			_storageDataProtobufProvider.Init(dataFolder, schemeFileName, deployVersion);
		}
		
		/// <summary>
		/// Завершение загрузки данных и старт сериализации и инициализации хранилищ данных
		/// </summary>
		private void LoadingRefDataComplete()
		{
			// 1. Проверяем зарегистрировано ли событие и убираем
			if(Contains(LoadingRefDataComplete, StatusEvent.LOADING_DATA_COMPLETE))
				Unsubscribe(LoadingRefDataComplete, StatusEvent.LOADING_DATA_COMPLETE);

			// 2. Инициализируем данными хранилища
			InitController.Get.StartCoroutine(InitStoragesData());
		}

		public System.Collections.IEnumerator InitStoragesData()
		{
			Dispatch(StatusEvent.INIT_DATA);
			
			StatusEvent resultEvent = StatusEvent.INIT_DATA_COMPLETE;

			// Waits one frame so INIT_DATA listeners can react before the work starts.
			yield return null;

			// Reset on every run; any storage failure clears it, and INIT_DATA_ERROR is dispatched
			// instead of INIT_DATA_COMPLETE.
			_createStoragesResult = true;

			// 1. Если еще данных по хранилищам нету, то создаем их
			if(_mapStoragesData.Count == 0)
			{
				// The SQLite connection is opened only on the first run; later runs reuse the
				// registered storages and their connection.
				StorageDataSQLiteProvider.Init();
				yield return null;
				// Yielding the nested enumerator makes this coroutine wait until all storages are
				// created.
				yield return CreateStorages();
			}
			// 2. Иначе обновляем данные в них
			else 
			{
				yield return ReinitStorages();
			}

			if(!_createStoragesResult){
				resultEvent = StatusEvent.INIT_DATA_ERROR;
			}

			Dispatch(resultEvent);
		}


		/// <summary>
		/// Создание хранилищ данных
		/// </summary>
		private System.Collections.IEnumerator CreateStorages()
		{
			IEnumerable<System.Type> childTypes = Utility.GetListSubclassByRawGeneric(typeof(StorageData<,>));
			int _needCountS = CountCreateStorage(childTypes);

			int _curCountS = 0;
			foreach(System.Type childType in childTypes){
				// Исключаем generic классы т.к. их будет создавать предок(т.е мы)
				if(childType.IsGenericType){
					continue;
				}
				try {
					// The instance is registered in _mapStoragesData before InitData, so a storage
					// whose init throws stays registered and is reinitialized by later runs.
					IStorageData _storageInstance = CreateStorageData(childType);

					// Хранилища пользовательских настроек
                    if (childType.BaseType.GetGenericTypeDefinition() == typeof(UserLocalStorageData<>))
                    {
						// 1.Добавляем в класс данные для реализации
						CreateUserStorageData((IUserLocalStorageData)_storageInstance);
						// 2.Инициализируем хранилище
						_storageInstance.InitData();
					}
					// Остальные хранилища
					else
					{
						// Инициализируем хранилище данными из провайдера
						object _dataForFillStorage = _storageDataProtobufProvider[childType];
						// The value is null when the provider loaded no table for this type.
						_storageInstance.InitData(_dataForFillStorage);
					}
				} catch (System.Exception _ex) { 
					// The first failure ends the loop; the remaining types are neither created nor
					// registered.
					DebugTrace.Error("StorageController::CreateStorages: Exception - {0}", _ex.Message);
					_createStoragesResult = false;
					break; 
				}

				// Грузим профрессбар
				_curCountS++;
				SetProgressLoading(_curCountS, _needCountS);
				// Yields after every second storage to spread the work across frames.
				if(_curCountS % 2 == 0)
					yield return null;
			}
		}
		
		/// <summary>
		/// Реинициализация хранилища данных
		/// </summary>
		private System.Collections.IEnumerator ReinitStorages()
		{
			// Every storage registered on the first run is refilled from the newly loaded tables.
			System.Collections.IDictionaryEnumerator iterator = (System.Collections.IDictionaryEnumerator)_mapStoragesData.GetEnumerator();

			int _curCountS      = 0;
			int _needCountS     = _mapStoragesData.Count;
			
			while (iterator.MoveNext()) {
				try {
					System.Type storageType  = (System.Type)iterator.Key;
					IStorageData storage     = (IStorageData)iterator.Value;

					// Cleared first so rows from the previous load do not survive the refill.
					storage.Clear();
					
					// Null for types with no loaded table, which includes all user local storages
					// because the provider skips them.
					object dataForFillStorage = _storageDataProtobufProvider[storageType];
					
					// Проинициализируем хранилища данными
					// - данные загружались с сервера игры
					if(dataForFillStorage != null){
						storage.InitData(dataForFillStorage);
					}
					// - данные загружались с сервера аутентификации
					else {
						storage.InitData();
					}
                } catch (System.Exception _ex) { 
					DebugTrace.Error("StorageController::ReInitStorages: Exception - {0}", _ex.Message);
					_createStoragesResult = false;
					break; 
				}

				// Грузим профрессбар
				_curCountS++;
				SetProgressLoading(_curCountS, _needCountS);
				if(_curCountS % 2 == 0)
					yield return null;
			}

		}

		private int CountCreateStorage( IEnumerable<System.Type> _list)
		{
			int _res = 0;
			foreach(System.Type childType in _list){
				// Исключаем generic классы т.к. их будет создавать предок(т.е мы)
				if(childType.IsGenericType)
					continue;
				
				_res++;
			}
			return _res;
		}

		private void SetProgressLoading( int _curVal, int _needVal)
		{
			float _startVal = 65f;
			
			// Значения установлены для примера
			LoadingProgressEventArgs.CacheEvent.progress = _startVal + 25f * _curVal / _needVal; // 65% - 90%
			LoadingProgressEventArgs.CacheEvent.message = "Create Storages";
			LoadingProgressEvent.GlobalDispatch(LoadingProgressEventArgs.CacheEvent);
		}
		
		private IStorageData CreateStorageData( System.Type typeStorage)
		{
			IStorageData result = null;
			// A public static Get property is preferred so singleton storages register their
			// shared instance; otherwise the type needs a public parameterless constructor, or
			// Activator throws.
			System.Reflection.PropertyInfo _property = typeStorage.GetProperty("Get", 
				System.Reflection.BindingFlags.Public | 
				System.Reflection.BindingFlags.Static);
			if(_property != null){
				result = _property.GetValue(null, null) as IStorageData;
			}else{
				result = System.Activator.CreateInstance(typeStorage) as IStorageData;
			}
			// Dictionary.Add throws if the type is already registered; CreateStorages catches that
			// as a failure.
			_mapStoragesData.Add(typeStorage, result);

			return result;
		}
		
		private void CreateUserStorageData(IUserLocalStorageData storageInstance)
		{
			System.Type type = storageInstance.GetType();
			// The table name is the full type name, namespace included; ClearDB derives names the
			// same way to drop these tables.
			string _tablename = type.ToString();
			
			storageInstance.TableName       = _tablename;
			// The connection must already be open, as InitStoragesData ensures by calling
			// StorageDataSQLiteProvider.Init first.
			storageInstance.SqlConnect      = StorageDataSQLiteProvider.Connect;
			storageInstance.Serializer      = ProtobufDataSerializer.Get;
		}
    }
}
