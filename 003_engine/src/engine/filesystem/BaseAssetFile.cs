using engine.data;
using UnityEngine;

namespace engine.filesystem
{
    /// <summary>
    /// A loaded file: its bytes, and what Convert makes of them.
    /// </summary>
    public abstract class BaseAssetFile
    {
        public static T Create<T>() where T : BaseAssetFile, new()
        {
            return new T();
        }

        public bool IsLoaded { get; set; }

        public byte[] Bytes { get; set; }

        public virtual void Convert() { }

        public virtual void Destroy()
        {
            Bytes = null;
            IsLoaded = false;
        }
    }

    /// <summary>
    /// A file of protobuf data read through the game's ProtobufSerializer.
    /// </summary>
    public class ProtobufAssetFile<T> : BaseAssetFile
    {
        public T Data { get; private set; }

        public override void Convert()
        {
            Data = ProtobufDataSerializer.Get.Deserialize<T>(Bytes);
        }
    }

    public class AssetBundleFile : BaseAssetFile
    {
        public AssetBundle AssetBundleData;
        public Object BundleData;

        public override void Destroy()
        {
            base.Destroy();
            AssetBundleData = null;
            BundleData = null;
        }
    }

    public class TextureAssetFile : BaseAssetFile
    {
        public Texture Texture;
    }
}
