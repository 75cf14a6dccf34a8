/// <summary>
/// How many worlds there are and the levels of each, for unlocking the next level.
/// </summary>
public class LockLevel {
	public static int worlds = 1;
	public static int levels = 3;
}
