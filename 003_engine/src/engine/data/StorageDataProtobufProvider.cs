/*
 * Loads reference data for each storage type from protobuf asset files and keeps the decoded
 * dictionaries by storage type, which the storage controller reads through the indexer. Init
 * resets the caches and queues a chain of operations: load the data scheme, check it with retries,
 * load one asset per storage listed in the scheme, then deserialize them all. The chain ends by
 * dispatching LOADING_DATA_COMPLETE or LOADING_DATA_ERROR on the storage controller. Raw asset
 * files are held only between loading and deserialization, and progress goes out through the
 * shared loading-progress event.
 */
using System.Collections.Generic;
using System.Linq;
using engine.events;
using engine.filesystem;
using engine.helpers;
using engine.logger;
using engine.operations;
using UnityEngine;

namespace engine.data
{
	
	public sealed class StorageDataProtobufProvider
	{
		private string          _dataFolder;
		private string          _schemeFileName;
		private string          _deployVersion;

		private ProtobufAssetFile<DataScheme>   _dataSchemeInfo;
		private DataScheme                      _dataScheme;

	    private System.Collections.Generic.Dictionary<System.Type, BaseAssetFile>   _listStorageRawData
	    = new System.Collections.Generic.Dictionary<System.Type, BaseAssetFile>();

	    private System.Collections.Generic.Dictionary<System.Type, object>          _listStorageData
	    = new System.Collections.Generic.Dictionary<System.Type, object>();

		public StorageDataProtobufProvider()
		{
		}
        /// <summary>
        /// Returns null for a type with no loaded data, and the storage controller's reinit then
        /// falls back to parameterless InitData. The setter adds or overwrites.
        /// </summary>
        public object this[System.Type key] {
            get {
                object result = null;
                _listStorageData.TryGetValue( key, out result);
                return result;
            }
            set{
                if(!_listStorageData.ContainsKey(key)){
                    _listStorageData.Add(key, value);
                }else{
                    _listStorageData[key] = value;
                }
            }
        }
        
        public void Init(string dataFolder, string schemeFileName, string deployVersion)
        {
			_dataFolder     = dataFolder;
			_schemeFileName = schemeFileName;
			_deployVersion  = deployVersion;
			// Resetting the retry count and both caches lets a repeated Init start without data
			// from an earlier run.
			_errorCounter   = 0;
			
			// Clear chahed data
			_listStorageRawData.Clear();
			_listStorageData.Clear();
			
			OperationsManager.Get.Add(LoadScheme); // #1
		}

        private void LoadScheme()
        {
			StorageController.Get.Dispatch(StorageController.StatusEvent.LOADING_DATA);

			string   deployPath = string.Format( "{0}/{1}/{2}", _dataFolder, _deployVersion, _schemeFileName);
            string   serverDeployPath = "/" + deployPath;
            uint     schemeMTime = 1;
            
            _dataSchemeInfo = ResourcesManager.Get.Load<ProtobufAssetFile<DataScheme>>(deployPath, schemeMTime, serverDeployPath);

			OperationsManager.Get.Add(SchemeIsValid); // #2
		}

        private void SchemeIsValid()
        {
			if( _dataSchemeInfo != null && _dataSchemeInfo.IsLoaded)
			{
                _dataScheme = _dataSchemeInfo.Data;

				// Progress bar
				LoadingProgressEventArgs.CacheEvent.progress = 25f;
				LoadingProgressEventArgs.CacheEvent.message = "Load Storages Data";

				LoadingProgressEvent.GlobalDispatch(LoadingProgressEventArgs.CacheEvent);

				OperationsManager.Get.Add(LoadStoragesData); // #3
			}
			else
			{
				// The first and second failed checks queue LoadScheme again and the third reports
				// an error, so the scheme is tried at most three times per Init.
				if(++_errorCounter < 3)
				{
					OperationsManager.Get.Add(LoadScheme); // #1
				}
				else
				{
					InitStorageError("[StorageDataProtobufProvider::LoadScheme] Error init sceme data storages!");
				}
			}
		}


		/// <summary>
		/// Загрузка данных
		/// </summary>
		private void LoadStoragesData()
		{
			InitController.Get.StartCoroutine(LoadStoragesDataCoroutine());
		}

		public System.Collections.IEnumerator LoadStoragesDataCoroutine()
		{
			System.Type         typeStorageData         = typeof(Dictionary<,>);
			System.Type         typeAssetProtoFile      = typeof(ProtobufAssetFile<>);	
	        // Reflection is used because each storage's asset type is only known at run time. This
	        // picks the Load overload taking a FileName, which is made generic per storage below.
	        System.Reflection.MethodInfo typeResourceManagerLoadMethod          = typeof(ResourcesManager).GetMethod("Load", new System.Type[]{typeof(FileName)} );
	        
	        // Находим все классы родители хранилищ данных
			IEnumerable<System.Type> childTypes = Utility.GetListSubclassByRawGeneric( typeof(StorageData<,>) );

			// проходимся по каждому и загружаем данные для хранилищ
            storagesLoadedCount = 0;
            string storageTypeName;
			foreach(System.Type childType in childTypes)
			{
				// Не загружаем Generic-aбстракции
				if(childType.IsGenericType)
                {
					continue;
				}

				// Не загружаем пользовательские хранилища
				if(childType.BaseType.GetGenericTypeDefinition() == typeof(UserLocalStorageData<>))
					continue;
					
				// Получаем список обобщенных типов хранилища
				// в зависимости от обобщенных типов хранилищ 
				// формируем обобщенный тип сбрасываемого протобафом объекта
				System.Type[] stoargeDataGenericArguments = childType.BaseType.GetGenericArguments();
				// Only storages whose direct base has exactly two generic arguments are loaded.
				// The full name of the second argument is the name looked up in the scheme and
				// used as the file name.
				if(stoargeDataGenericArguments.Length != 2) {
					continue;
				}
				storageTypeName = stoargeDataGenericArguments[1].ToString();

				
	            // For a storage deriving from StorageData<K, V>, this builds Dictionary<K, V> and
	            // then ProtobufAssetFile<Dictionary<K, V>>, the type Load is asked to return.
	            System.Type typeStorageDataGeneric = typeStorageData.MakeGenericType( stoargeDataGenericArguments );
	            System.Type typeAssetProtoFileGeneric = typeAssetProtoFile.MakeGenericType( new System.Type[]{ typeStorageDataGeneric } );
				
	       
	            // Из схемы данных (_dataScheme) получаем список типов однопипных данных
	            IEnumerable<DataSchemeFileInfo> listNameStoragesType = _dataScheme.dataInfo.Where(data => data.type == storageTypeName);
	            // A type with no scheme entry gets no data. When several entries match, the mtime
	            // of the first is used.
	            if(listNameStoragesType.Count () == 0)
		            continue;
                string deployPath = string.Format( "{0}/{1}/{2}", _dataFolder, _deployVersion, storageTypeName);
                string serverDeployPath = "/" + deployPath;
                BaseAssetFile protoAssetFile = (BaseAssetFile)typeResourceManagerLoadMethod
                    .MakeGenericMethod(new System.Type[]{typeAssetProtoFileGeneric})
                    .Invoke(ResourcesManager.Get, new object[] {new FileName(deployPath, listNameStoragesType.First().mtime, serverDeployPath)});
	            _listStorageRawData.Add(childType, protoAssetFile);
                OperationsManager.Get.Add(SetProgressLoadingAfterLoadFile);
            }

			// Десериализуем все файлы
			OperationsManager.Get.Add(DesererializeStorages); // #4

			// The loop itself never yields. This single yield comes after the deserialize step has
			// been queued.
			yield return null;
		}

		/// <summary>
		/// Десериализация загруженных
		///  - данных в Dictionary
		/// </summary>
		private void DesererializeStorages()
		{
			InitController.Get.StartCoroutine(DesererializeStoragesCoroutine());
		}


		public System.Collections.IEnumerator DesererializeStoragesCoroutine()
		{

	        int storageLoadedCnt = 0;

			int k = 0;
			foreach(System.Type key in _listStorageRawData.Keys)
			{

	            BaseAssetFile assetProtoFile = _listStorageRawData[key];
	            // A missing or unloaded asset stops the run at once: the error is dispatched, the
	            // raw cache is left as is, and the completion step is never queued.
	            if (assetProtoFile == null || assetProtoFile.IsLoaded == false)
	            {
		            InitStorageError( string.Format("[StorageDataProtobufProvider::DesererializeStorages] Storage load error! Storage = {0}", key.ToString()));
		            yield break;
	            }
	            System.Reflection.PropertyInfo property = assetProtoFile.GetType().GetProperty("Data");
	            this[key] = property.GetValue(assetProtoFile, null);

				storageLoadedCnt++;
				
				// Грузим профрессбар
				SetProgressLoading (storageLoadedCnt, 45); // 45% - 65%
				k++;
				if(k%2 == 0)
					yield return null;
	        }

	        _listStorageRawData.Clear();

			// Выполняем коллбэк завершения - финал
	        OperationsManager.Get.Add(InitStorageDone);          // Завершение
		}

		/// <summary>
		/// Завершение инициализации хранилищ
		/// </summary>
		private void InitStorageDone()
		{
			StorageController.Get.Dispatch(StorageController.StatusEvent.LOADING_DATA_COMPLETE);
		}

		/// <summary>
		/// Ошибка инициализации хранилищ
		/// </summary>
		private void InitStorageError(string error)
		{
			DebugTrace.Error(error);
            StorageController.Get.Dispatch(StorageController.StatusEvent.LOADING_DATA_ERROR);
        }

		/// <summary>
		/// Integer division halves the count before it is added. With a start of 45, the first file
		/// gives 45 and the fifth gives 45 + 2 = 47.
		/// </summary>
		private void SetProgressLoading( int _curVal, int startVal)
		{
			// Значения установлены для примера
			LoadingProgressEventArgs.CacheEvent.progress = startVal + _curVal/2;
			LoadingProgressEventArgs.CacheEvent.message = "Create Storages";
			LoadingProgressEvent.GlobalDispatch(LoadingProgressEventArgs.CacheEvent);
		}


		private int storagesLoadedCount;
		private int _errorCounter;

		private void SetProgressLoadingAfterLoadFile()
		{
			// Same halving from a base of 25: three loaded files give 25 + 1 = 26.
			storagesLoadedCount++;
	        // Значения установлены для примера
	        LoadingProgressEventArgs.CacheEvent.progress = 25 + storagesLoadedCount/2; // 25% - 45%
	        LoadingProgressEventArgs.CacheEvent.message = "Create Storages";
	        LoadingProgressEvent.GlobalDispatch(LoadingProgressEventArgs.CacheEvent);
        }

	}
}
