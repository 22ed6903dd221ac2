/*
 * Downloads a file with Unity's WWW, by GET, or by POST once a form has been read, and fills a
 * BaseAssetFile from the response. After Execute it polls the request on each MainUpdate, reports
 * progress, and then, by file type, stores an asset bundle, a texture, or bytes to be converted.
 * Scene changes call Destroy, which unloads a loaded asset bundle.
 */
using System;
using UnityEngine;
using engine.events;
using engine.filesystem;
using engine.helpers;
using UnityEngine.SceneManagement;

namespace engine.operations
{
	public class LoadNetworkFileOperation : LoadFileOperation
	{
		/// <summary>
		/// Shared prefix for every relative URL and for every POST URL.
		/// </summary>
		public static string	Host = string.Empty;

		readonly string 		_url;
        WWWForm					_post;
        WWW						_www;

        private WWWForm Post
        {
            get { return _post; }
            // Setting a form switches the request to POST. Setting null switches it back to GET.
            set 
            {
                _post = value;
                IsGet = (value == null);
            }
        }

		public LoadNetworkFileOperation(string url, BaseAssetFile file)
		{
			// A null file leaves the operation unset and unsubscribed.
			if (file == null)
				return;

			IsGet = true;

			File = file;
			_url = url;

            // Destroy runs on every scene change, so an asset bundle from this download is
            // unloaded when the scene changes.
            DependSceneEvent<ChangeSceneUnityEvent>.GlobalSubscribe(Destroy);
		}

		public static LoadNetworkFileOperation Create<T>(string url)
			where T : BaseAssetFile, new()
		{
			var file = BaseAssetFile.Create<T>();
			return new LoadNetworkFileOperation(url, file);
		}

		///<summary>
		/// Post - false, Get - true
		///</summary>
        public bool IsGet { get; private set; }

        public void ReadForm(DictionarySerialize indexer)
        {
            var form = new WWWForm();

            // Each entry is written as a text field through ToString, and the request becomes a
            // POST.
            foreach (var pair in indexer.data)
            {
                form.AddField(pair.Key, pair.Value.ToString());
            }

            Post = form;
        }

        protected override void Execute()
		{
            if (IsGet)
            {
                // A URL starting with "http" (which also matches "https") is used as it is. Any
                // other URL is added to Host, so a url of "data/a.bin" requests Host +
                // "data/a.bin".
                if (_url.StartsWith("http"))
                {
                    _www = new WWW(_url);
                }
                else
                {
                    _www = new WWW(Host + _url);
                }
            }
			else
			{
                // POST always adds Host, even to an absolute URL.
                _www = new WWW(Host + _url, Post);
			}

            DependSceneEvent<MainUpdate>.GlobalSubscribe(Update);
		}

        public override void Update()
		{
            if (!_www.isDone)
            {
                // Zero progress is not reported, so listeners only hear once data has started to
                // arrive.
                if (_www.progress != 0f)
                {
                    ProgressDispather.Dispatch(_www.progress);
                }
				return;
            }

            // The poll stops as soon as the request is done, before the result is checked, so it
            // stops on failure too.
            DependSceneEvent<MainUpdate>.GlobalUnsubscribe(Update);

			if (_www.error != null)
			{
                // IsLoaded is set on every exit path, so callers can tell success from failure.
                File.IsLoaded = false;
                Error();
				return;
			}

			File.IsLoaded = true;

            // The WWW object is not disposed here, because Destroy later reads and unloads its
            // asset bundle.
            if (File is AssetBundleFile)
            {
                if (_www.assetBundle != null)
                {
                    var bundleFile = (AssetBundleFile)File;
                    bundleFile.AssetBundleData = _www.assetBundle;
                    bundleFile.BundleData = _www.assetBundle.mainAsset;

                    File.Bytes = _www.bytes;
                }
                else
                {
                    // A response with no asset bundle counts as a failure even without a WWW
                    // error.
                    File.IsLoaded = false;
                    Error();
                    return;
                }
            }
            else if (File is TextureAssetFile)
            {
                var textureFile = (TextureAssetFile)File;
                textureFile.Texture = _www.texture;
                File.Bytes = _www.bytes;
                // Texture files keep both the texture and the raw bytes. The WWW object can then
                // be disposed.
                _www.Dispose();
            }
            else
            {
                File.Bytes = _www.bytes;
                _www.Dispose();

                try
                {
                    // Any exception from Convert is turned into an Error with IsLoaded false,
                    // rather than leaving this Update.
                    File.Convert();
                }
                catch (Exception)
                {
                    File.IsLoaded = false;
                    Error();
                    return;
                }
            }
            
            Complete();
        }

		void Destroy()
        {
            // Only asset bundle files are cleaned up here. Other file types are left as they are.
            if (File is AssetBundleFile)
            {
                File.Destroy();

                if (_www != null)
                {
                    if (_www.assetBundle != null)
                    {
                        // Unloading with true also removes objects already loaded from the bundle.
                        _www.assetBundle.Unload(true);
                        _www.Dispose();
                    }
                    _www = null;
                }
            }
        }
    }
}
