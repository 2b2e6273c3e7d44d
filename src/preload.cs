/// <summary>
/// Start-up settings of the earlier games that ShowFruit came from. showdebug above 0 shows the debug text of the
/// slot reels; it is off unless a caller turns it on.
/// </summary>
public class preload
{
    public static int showdebug = 0;
}
