// The host's part of the app (what the Unity scene holds): the scene's objects with the project's components,
// the build chosen by the argument "boss" (company app) or "user" (employee app), and the engine stand-in's
// console loop, which prints each screen and takes commands.
using System;
using System.Text;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1 || (args[0] != "boss" && args[0] != "user"))
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- boss|user");
            return 2;
        }
        Console.OutputEncoding = Encoding.UTF8;
        workdacar.bossmode = args[0] == "boss" ? 1 : 0;
        // Each build keeps its own saved values, as two apps on one phone do.
        PlayerPrefs.path = "playerprefs-" + args[0] + ".json";
        new GameObject("gamedata").AddComponent<gamedata>();
        new GameObject("NetWorkInfo").AddComponent<NetWorkInfo>();
        new GameObject("workdacar").AddComponent<workdacar>();
        new GameObject("ExeCamPlane").AddComponent<WebCam>();
        new GameObject("MapScreen").AddComponent<MapScreen>();
        Engine.RunConsole(Console.In, Console.Out);
        return 0;
    }
}
