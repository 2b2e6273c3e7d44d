// Stand-in for the Android plug-in (a jar) that sets the phone's alarm-clock reminders: no phone here, so it keeps
// the values it is given where a caller can read them.
using System.Collections.Generic;

public static class usejar
{
    public static readonly Dictionary<int, int> clockvalues = new Dictionary<int, int>();

    public static void SetClockValue(int index, int value)
    {
        clockvalues[index] = value;
        UnityEngine.Debug.Log("usejar.SetClockValue(" + index + "," + value + ")");
    }
}
