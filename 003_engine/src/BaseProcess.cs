/// <summary>
/// Base process whose Init stores shared data for subclasses; only Update must be overridden.
/// </summary>
public abstract class BaseProcess {

	protected ProcessSharedData _data;

	public virtual void Init(ProcessSharedData data)
	{
		_data = data;
	}

	public virtual void Start() {
	}

	public virtual void Destroy() {
	}

	public abstract void Update();
}
