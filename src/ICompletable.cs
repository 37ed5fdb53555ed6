/// <summary>
/// Contract for something that can be completed and asked whether it is.
/// </summary>
public interface ICompletable
{
	bool IsCompleted();
	void Complete();
}
