/// <summary>
/// A lock is completed while it is open.
/// </summary>
public interface ILockable : ICompletable
{
}
