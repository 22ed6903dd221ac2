using engine.filesystem;

namespace engine.operations
{
    /// <summary>
    /// Fills File with a loaded file; Update polls the load.
    /// </summary>
    public abstract class LoadFileOperation : Operation
    {
        public BaseAssetFile File { get; protected set; }

        public virtual void Update() { }
    }
}
