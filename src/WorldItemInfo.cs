/// <summary>
/// Database item type for world items; it declares no members of its own.
/// </summary>
public class WorldItemInfo : DBItem {
}
