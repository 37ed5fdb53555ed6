/// <summary>
/// Database item type for reactions, spawned by ReactionController; it declares no members of its
/// own.
/// </summary>
public class ReactionInfo : DBItem {
}
