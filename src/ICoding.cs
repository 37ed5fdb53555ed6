/// <summary>
/// Contract for an object that returns a string from Code.
/// </summary>
public interface ICoding
{
	string Code();
}
