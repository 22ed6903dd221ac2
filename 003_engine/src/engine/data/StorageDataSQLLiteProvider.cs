using System.Collections.Generic;
using engine.logger;
using engine.helpers;

namespace engine.data
{
	public sealed class StorageDataSQLLiteProvider
	{
		private string					_dbFileName		= "data";

		/// <summary>
		/// Имя БД, зависит от region + appID
		/// </summary>
		public string                  DBFileName		{ get { return _dbFileName; } }

		/// <summary>
		/// Полный путь до db во внешнем хранилище, на данный момент
		/// используем только платформонезависимый вариант работы
		/// с SQLite, с автоматическим алоцированием ресурсов 
		/// </summary>
		public string                  DBFullFilePath	{ get { return Connect.SQLiteDBPath; } }
		
		public SQLiteDBConnection      Connect			{ get; private set; }

		/// <summary>
		/// Конструктор
		/// </summary>
		public StorageDataSQLLiteProvider()
		{
		}
        
		/// <summary>
		/// Инициализация
		/// </summary>
        public void Init()
        {
			// The database name is "data" followed by the server AppKey, so each app key gets its
			// own file; SrvInfo must be set before this call. The key is appended once, with the
			// connection that uses the name.
			if(Connect == null)
				_dbFileName		+= global::AppController.Get.SrvInfo.AppKey;
			CreateDBConnection();
		}
		
		/// <summary>
		/// Очистка базы данных
		/// </summary>
		public void ClearDB()
		{
			if(Connect == null)
				Init();


			IEnumerable<System.Type> childTypes = Utility.GetListSubclassByRawGeneric(typeof(StorageData<,>));
			foreach(System.Type _childType in childTypes)
			{
				// Не чистим Generic-aбстракции
                
				if(_childType.IsGenericType || _childType.BaseType.GetGenericTypeDefinition() != typeof(UserLocalStorageData<>) ){
					continue;
				}
				
				string _tableName = _childType.ToString();
				if(string.IsNullOrEmpty(_tableName)){
					// Нашли обобщенный абстрактный тип - не обрабатываем его
					continue;
				}

				// The name must match the one CreateUserStorageData assigns, which is also
				// type.ToString().
				Connect.DropTable(_tableName);
			}
		}
		
		private void CreateDBConnection()
		{
			// The connection is opened once; later calls keep the existing one.
			if(Connect != null)
				return;
			
			Connect = new SQLiteDBConnection();
			Connect.Open(_dbFileName);
		}
	
    }
}
