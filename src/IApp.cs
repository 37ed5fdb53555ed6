/// <summary>
/// Contract for an object that can be loaded through one call.
/// </summary>
public interface IApp
{
	void Load();
}
