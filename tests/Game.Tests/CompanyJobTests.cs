extern alias server;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using WorkServer = server::WorkServer;
using Rec = server::Rec;

/// Jobs 19-23 and 29 (company setup) from the start of the boss build (example's scene) through the sender,
/// decodewww() and the replacement server, which runs in-process on a loopback port that http_proxy names.
[Collection("engine")]
public class CompanyJobTests : IDisposable
{
	readonly WorkServer srv = new WorkServer();
	readonly string folder = Path.Combine(Path.GetTempPath(), "company" + Guid.NewGuid().ToString("N"));
	readonly string oldproxy = Environment.GetEnvironmentVariable("http_proxy");

	public CompanyJobTests()
	{
		int port = srv.Start(0, folder);
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		PlayerPrefs.path = Path.Combine(folder, "playerprefs-boss.json");
	}

	public void Dispose()
	{
		Engine.Reset();
		Environment.SetEnvironmentVariable("http_proxy", oldproxy);
		srv.Stop();
		Directory.Delete(folder, true);
	}

	/// A start of the boss build with the saved values of the last run.
	static void Boot()
	{
		Engine.Reset();
		CompanyStatics.Restore();
		PlayerPrefs.SetString("userrulestr", "accepted");
		workdacar.bossmode = 1;
		new GameObject("gamedata").AddComponent<gamedata>();
		new GameObject("NetWorkInfo").AddComponent<NetWorkInfo>();
		new GameObject("workdacar").AddComponent<workdacar>();
		new GameObject("ExeCamPlane").AddComponent<WebCam>();
		new GameObject("MapScreen").AddComponent<MapScreen>();
		Assert.True(Until(() => workdacar.getverid == 1 && Idle() && workdacar.getrecordstep > 102));
		Engine.AdvanceTime(1.5f);
		Engine.RunFrames(2);
	}

	static bool Until(Func<bool> cond) { return Engine.RunUntil(cond, 15); }
	static bool Idle() { return workdacar.RunWwwOpId == 0 && workdacar.WwwObject.nowwww == 0 && workdacar.needrecordtypedata == 0; }
	/// A press of a button, as DoOnGUI reports it (a second after the last request, as a person is never
	/// quicker), then frames until the requests it made are answered.
	static void Press(int menu, int btn)
	{
		Engine.AdvanceTime(1.5f);
		Engine.RunFrames(1);
		MapScreen.systeminfomode = 0;
		workdacar.gamemenuobj[menu].pushbtnid = btn;
		Engine.RunFrames(3);
		Assert.True(Until(Idle));
	}
	static string[] Menu(int menu) { return workdacar.gamemenuobj[menu].labelstr; }
	Rec Company(string id) { return srv.store.data.records.Single(r => r.type == 102 && r.Get(0) == id); }

	/// Logs in to the company (menu 12) as a boss does after a start.
	static void Login(string id, string password)
	{
		Menu(12)[31] = id;
		Menu(12)[33] = password;
		Press(12, 6);
		Assert.Equal(1, workdacar.gamemenuobj[10].closetype);
	}

	/// A company with its boss, made through the wizard (job 19).
	string Created(string email = "boss@mail.example")
	{
		PlayerPrefs.SetString("phoneid", email);
		Boot();
		Press(24, 2);
		Assert.Equal(1, workdacar.gamemenuobj[46].closetype);
		Menu(46)[11] = "Acme";
		Menu(46)[12] = "pw123";
		Press(46, 14);
		Press(26, 3);
		Assert.Equal(1, workdacar.gamemenuobj[46].closetype);
		Press(46, 15);
		Device.wifiBSSID = "00:11:22:33:44:55";
		Press(47, 4);
		Press(47, 10);
		Menu(48)[17] = "25.03,121.56";
		Press(48, 10);
		Menu(49)[11] = "Head office";
		Press(49, 10);
		return workdacar.selfcreatecompanyid;
	}

	[Fact]
	public void Job19_WizardCreatesTheCompanyAndTheNextStartLogsIn()
	{
		string id = Created();
		Assert.StartsWith("CA", id);
		Rec c = Company(id);
		Assert.Equal(new[] { "Acme", "boss@mail.example", "pw123", "Head office", "121.56", "25.03" }, new[] { c.Get(1), c.Get(2), c.Get(13), c.Get(35), c.Get(7), c.Get(8) });
		Assert.Equal("Acme", Menu(1)[32]);
		Press(50, 10);
		Assert.Equal(workdacar.getlanguagestr(214), MapScreen.systeminfostr);
		Assert.Equal(1, workdacar.gamemenuobj[12].closetype);
		Assert.NotEqual(1, workdacar.gamemenuobj[50].closetype);

		Boot();
		Assert.Equal(id, Menu(12)[31]);
		Login(id, "pw123");
		Assert.Equal("Head office", workdacar.allcompnydacarpoint[0].storename);
		Assert.Equal(121.56f, workdacar.allcompnydacarpoint[0].gpslon);
	}
}

/// The app's static state as it was when the tests loaded, put back before each start (a fresh process).
static class CompanyStatics
{
	static readonly List<(FieldInfo f, object v)> saved = new List<(FieldInfo, object)>();

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Snapshot()
	{
		foreach (Type t in new[] { typeof(workdacar), typeof(MapScreen), typeof(gamedata2), typeof(gamedata) }) {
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
