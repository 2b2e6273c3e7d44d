using UnityEngine;

/// <summary>
/// Start-up switches read by the other classes. showdebug above 0 makes ShowFruit label each cell
/// with its index and answer.
/// </summary>
public class preload
{
	public static int showdebug = 0;
}
