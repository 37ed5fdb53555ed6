/*
 * Enum selecting which objects are collected: all, a volume, or children.
 */
namespace UnityEngine.AI
{
	public enum CollectObjects
	{
		All = 0,
		Volume = 1,
		Children = 2,
	}
}
