/// <summary>
/// Generic module contract: initialize with data of type T, query state, destroy children.
/// </summary>
public interface IAppModule<T>
{
	void Initialize(T someData);
	void DestroyChildrens();
	bool IsInitialized();
}
