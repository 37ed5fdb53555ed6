/// <summary>
/// Enum of target platforms, with Any and Debug as extra choices.
/// </summary>
public enum PlatformEnum
{
	Any,
	iOS,
	Android,
	StandAlone,
	Debug,
}
