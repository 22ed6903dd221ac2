namespace engine.data
{
    /// <summary>
    /// A table that StorageController creates and fills.
    /// </summary>
    public interface IStorageData
    {
        /// <summary>
        /// Fills the table from its own source (a user table from SQLite).
        /// </summary>
        void InitData();

        /// <summary>
        /// Fills the table from a Dictionary&lt;K,V&gt; (null: nothing to add).
        /// </summary>
        void InitData(object data);

        void Clear();
    }
}
