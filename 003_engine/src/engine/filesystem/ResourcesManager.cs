using System;
using System.IO;
using engine.operations;
using UnityEngine;

namespace engine.filesystem
{
    /// <summary>
    /// A file to load: its local path, the mtime the data scheme gives it and its path on the server.
    /// </summary>
    public class FileName
    {
        public readonly string path;
        public readonly uint mtime;
        public readonly string serverPath;

        public FileName(string path, uint mtime, string serverPath)
        {
            this.path = path;
            this.mtime = mtime;
            this.serverPath = serverPath;
        }
    }

    /// <summary>
    /// Gives a file from the cache in persistentDataPath when its mtime matches, else the one shipped
    /// in Resources, else loads it from the server through a queued LoadNetworkFileOperation and
    /// caches it with that mtime; such a file is loaded once the main queue reaches it.
    /// </summary>
    public sealed class ResourcesManager
    {
        #region static

        private static ResourcesManager _instance;

        public static ResourcesManager Get
        {
            get { return _instance ?? (_instance = new ResourcesManager()); }
        }

        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        #endregion

        private ResourcesManager() { }

        #region public methods

        public T Load<T>(FileName fileName) where T : BaseAssetFile, new()
        {
            return Load<T>(fileName.path, fileName.mtime, fileName.serverPath);
        }

        public T Load<T>(string path, uint mtime, string serverPath) where T : BaseAssetFile, new()
        {
            var file = BaseAssetFile.Create<T>();
            string cachePath = Path.Combine(Application.persistentDataPath, path.TrimStart('/'));

            byte[] bytes = null;
            if (File.Exists(cachePath) && File.GetLastWriteTimeUtc(cachePath) == Epoch.AddSeconds(mtime))
                bytes = File.ReadAllBytes(cachePath);
            else
            {
                var asset = Resources.Load<TextAsset>(path);
                if (asset != null)
                    bytes = asset.bytes;
            }

            if (bytes != null)
            {
                try
                {
                    file.Bytes = bytes;
                    file.Convert();
                    file.IsLoaded = true;
                }
                catch (Exception)
                {
                    // A file that cannot be read or converted is given back not loaded.
                    file.IsLoaded = false;
                }
                return file;
            }

            var operation = new LoadNetworkFileOperation(serverPath, file);
            operation.Subscribe(op => Cache(file, cachePath, mtime), StatusEvent.Complete);
            OperationsManager.Get.Add(operation);
            return file;
        }

        #endregion

        #region private methods

        private static void Cache(BaseAssetFile file, string cachePath, uint mtime)
        {
            if (!file.IsLoaded || file.Bytes == null)
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(cachePath));
            File.WriteAllBytes(cachePath, file.Bytes);
            File.SetLastWriteTimeUtc(cachePath, Epoch.AddSeconds(mtime));
        }

        #endregion
    }
}
