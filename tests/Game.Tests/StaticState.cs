using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// The app's static state as it was when the test assembly loaded, put back before each fresh start.
static class StaticState
{
	static readonly List<(FieldInfo f, object v)> saved = new List<(FieldInfo, object)>();

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Snapshot()
	{
		foreach (Type t in new[] { typeof(workdacar), typeof(MapScreen), typeof(gamedata2), typeof(gamedata), typeof(WebCam), typeof(NetWorkInfo) }) {
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) saved.Add((f, Copy(f.GetValue(null))));
		}
	}

	static object Copy(object v)
	{
		if (v is Array a) return a.Clone();
		if (v is IList l && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), l);
		if (v != null && !(v is string) && !v.GetType().IsValueType && v.GetType().GetConstructor(Type.EmptyTypes) != null)
			return Activator.CreateInstance(v.GetType());
		return v;
	}

	public static void Restore()
	{
		foreach (var (f, v) in saved) f.SetValue(null, Copy(v));
	}
}

static class AppScene
{
	/// A fresh start of one build, as the scene of example/ holds it, with the saved values given (key, value, ...).
	public static void Start(int bossmode, params string[] prefs)
	{
		Engine.Reset();
		StaticState.Restore();
		// A boss build with an app account, unless the test gives one: without it the start screen is menu 24.
		if (bossmode == 1) PlayerPrefs.SetString("phoneid", "boss@mail.example");
		for (int i = 0; i + 1 < prefs.Length; i += 2) PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
		workdacar.bossmode = bossmode;
		new GameObject("gamedata").AddComponent<gamedata>();
		new GameObject("NetWorkInfo").AddComponent<NetWorkInfo>();
		new GameObject("workdacar").AddComponent<workdacar>();
		new GameObject("ExeCamPlane").AddComponent<WebCam>();
		new GameObject("MapScreen").AddComponent<MapScreen>();
	}
}
