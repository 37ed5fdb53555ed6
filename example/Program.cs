// The host's part: placeholder until the example scenes are written.
public static class Program
{
	public static void Main() { }
}
