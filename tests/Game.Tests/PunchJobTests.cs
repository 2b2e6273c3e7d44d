extern alias server;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;
using WorkServer = server::WorkServer;
using Rec = server::Rec;

/// Jobs of clocking in and out, proxy punches, sales visits and leave (8, 9, 11, 12, 13, 26, 27, 28, 31): the
/// scene of example/, the sender, decodewww() and the replacement server.
[Collection("engine")]
public class PunchJobTests : IDisposable
{
	readonly WorkServer srv = new WorkServer();
	readonly string folder = Path.Combine(Path.GetTempPath(), "punch" + Guid.NewGuid().ToString("N"));
	readonly Rec company;

	public PunchJobTests()
	{
		StringCode.initcharrndtable();
		int port = srv.Start(0, folder);
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		string dir = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "001_part", "Resources"))) dir = Path.GetDirectoryName(dir);
		Resources.folder = Path.Combine(dir, "001_part", "Resources");
		PlayerPrefs.path = Path.Combine(folder, "prefs.json");
		company = srv.store.AddCompany("ACME01", "pw123", "Acme", "boss@mail.example");
		company.Set(7, "121.5"); company.Set(8, "25.0"); company.Set(10, "1");
	}

	readonly string proxy = Environment.GetEnvironmentVariable("http_proxy"), resources = Resources.folder, prefs = PlayerPrefs.path;

	public void Dispose()
	{
		Engine.Reset();
		Fresh(typeof(workdacar), typeof(MapScreen), typeof(gamedata2), typeof(gamedata), typeof(WebCam), typeof(NetWorkInfo));
		srv.Stop();
		Environment.SetEnvironmentVariable("http_proxy", proxy);
		Resources.folder = resources;
		PlayerPrefs.path = prefs;
		Directory.Delete(folder, true);
	}

	string Ask(string php, string query) { return srv.store.Answer("GET", "/workdacar/" + php, query, null, null); }

	/// A verified employee of ACME01 (account, user code, staff record), as jobs 3 and 7 make it.
	string Staff(string name)
	{
		Ask("createmember.php", name + "%40vendor.example&dev0");
		string code = StringCode.decodebase64str(Ask("getuserid.php", name + "%40vendor.example&dev0"));
		Ask("saveuser.php", code + "&ACME01&E" + name + "&" + name + "&&pw&0&dev0");
		return code;
	}

	/// A fresh start of one build with the scene of example/, the phone at the company's site; the employee build waits for its records, the
	/// company build logs in with the login kind given.
	static void Boot(int bossmode, string phoneid, string kind = "386")
	{
		Engine.Reset();
		Fresh(typeof(workdacar), typeof(MapScreen), typeof(gamedata2), typeof(gamedata), typeof(WebCam), typeof(NetWorkInfo));
		Device.latitude = 25.0f;
		Device.longitude = 121.5f;
		PlayerPrefs.SetString("userrulestr", "accepted");
		for (int i = 0; i < 100; i++) PlayerPrefs.SetString("showhelpmenu" + i, "2");
		if (phoneid != null) PlayerPrefs.SetString("phoneid", phoneid);
		workdacar.bossmode = bossmode;
		gamedata.LogInAccountType = bossmode == 0 ? 1 : 0;
		new GameObject("gamedata").AddComponent<gamedata>();
		new GameObject("NetWorkInfo").AddComponent<NetWorkInfo>();
		new GameObject("workdacar").AddComponent<workdacar>();
		new GameObject("ExeCamPlane").AddComponent<WebCam>();
		new GameObject("MapScreen").AddComponent<MapScreen>();
		if (bossmode == 0) {
			Until(() => workdacar.gamemenuobj[3].closetype == 1 && Ready() && gamedata2.allrecord.Count > 104 && gamedata2.allrecord[102] != null);
			Assert.Equal(1, workdacar.gamemenuobj[3].closetype);
			return;
		}
		Assert.True(Until(() => workdacar.gamemenuobj[12].closetype == 1 && Ready()));
		workdacar.gamemenuobj[12].labelstr[31] = "ACME01";
		workdacar.gamemenuobj[12].labelstr[32] = kind;
		workdacar.gamemenuobj[12].labelstr[33] = "pw123";
		Tap(12, 6);
		Assert.True(Until(() => workdacar.bosslogin == 1 && Idle()));
	}

	/// Puts the static fields of the classes back to the values of a fresh start (a type initializer does not
	/// run twice): those of a copy of Game.dll loaded apart, objects of the project's own types made anew.
	static void Fresh(params Type[] types)
	{
		var alc = new AssemblyLoadContext("fresh", true);
		Assembly fresh = alc.LoadFromAssemblyPath(typeof(workdacar).Assembly.Location);
		const BindingFlags all = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		foreach (Type t in types) {
			Type ft = fresh.GetType(t.FullName);
			foreach (FieldInfo f in t.GetFields(all).Where(f => !f.IsLiteral && !f.IsInitOnly))
				f.SetValue(null, Copy(ft.GetField(f.Name, all).GetValue(null), f.FieldType));
		}
		alc.Unload();
	}

	static object Copy(object v, Type type)
	{
		if (v == null || type.IsInstanceOfType(v)) return v;
		if (type.IsEnum) return Enum.ToObject(type, Convert.ToInt64(v));
		if (type.IsArray) {
			var src = (Array)v;
			Array a = Array.CreateInstance(type.GetElementType(), src.Length);
			for (int i = 0; i < src.Length; i++) a.SetValue(Copy(src.GetValue(i), type.GetElementType()), i);
			return a;
		}
		object o = Activator.CreateInstance(type);
		if (o is System.Collections.IList list) foreach (object e in (System.Collections.IEnumerable)v) list.Add(Copy(e, type.GetGenericArguments()[0]));
		return o;
	}

	static bool Until(Func<bool> cond) { return Engine.RunUntil(cond, 15); }
	/// Idle, and past the second after the last request in which DoOnGUI drops presses.
	static bool Ready() { return Idle() && workdacar.getverid == 1 && gametime.nowgametime - workdacar.loadingtime > 1.5f; }
	static bool Idle() { return workdacar.RunWwwOpId == 0 && workdacar.WwwObject.nowwww == 0 && workdacar.needrecordtypedata == 0 && workdacar.userallrecvstr.Length == 0; }

	/// A tap on button id of a menu (its rect on the canvas), then frames until the request it sends is answered.
	static void Tap(int menu, int id)
	{
		Until(Ready);
		MapScreen.systeminfomode = 0;
		MapScreen.systeminfostr = "";
		Rect r = workdacar.gamemenuobj[menu].btnrect[id - 1];
		Engine.Click(r.x + r.width / 2, r.y + r.height / 2);
		Engine.RunFrames(3);
		Until(Idle);
	}

	static string State() { return string.Join(";", gamedata2.allrecord[101].recorddata[0].fielddata) + "|" + string.Join(";", gamedata2.allrecord[102].recorddata[0].fielddata.Take(12)) + "|" + workdacar.allcompnydacarpoint[0].gpslock + workdacar.allcompnydacarpoint[0].wifilock + workdacar.allcompnydacarpoint[0].wifi + "|" + MapScreen.systeminfostr + "," + MapScreen.systeminfomode + "," + workdacar.RunWwwOpId + "," + workdacar.gamemenuobj[3].pushbtnid + "," + Input.location.status + "," + workdacar.nowingps + workdacar.nowinwifi + "," + workdacar.dacarshowmsg + "," + (gametime.nowgametime - workdacar.loadingtime) + "," + workdacar.gamemenuobj[3].closetype + "," + workdacar.WIFILockCanDaCar0 + workdacar.GPSLockCanDaCar0; }

	Rec[] Records(int type) { return srv.store.data.records.Where(r => r.type == type && r.acc == company.acc).ToArray(); }

	[Fact]
	public void Job8_ClockInAtTheSiteIsRecordedOnceWithItsPlace()
	{
		string code = Staff("amy");
		Boot(0, "amy@vendor.example");
		Assert.Equal(1, workdacar.GPSLockCanDaCar0);
		Tap(3, 2);
		Assert.StartsWith("打卡完成 上班A" + DateTime.Now.ToString("yyyy-M-d"), MapScreen.systeminfostr);
		Rec p = Records(103).Single();
		Assert.Equal(new[] { "ACME01", code, "Eamy", "amy", "上班A", "121.5", "25" }, new[] { 0, 1, 2, 3, 6, 7, 8 }.Select(p.Get));
		Assert.Equal(p.Get(4) + " " + p.Get(5), PlayerPrefs.GetString("work0"));
		Assert.Equal(p.Get(4) + " " + p.Get(5), workdacar.gamemenuobj[3].labelstr[20]);

		Tap(3, 2);
		Assert.True(workdacar.getlanguagestr(200) == MapScreen.systeminfostr, State());
		Device.latitude = 25.01f;
		Tap(3, 3);
		Assert.True(workdacar.getlanguagestr(171) == MapScreen.systeminfostr, State());
		company.Set(9, "0a-1b-2c-3d-4e-5f"); company.Set(10, "0"); company.Set(11, "1");
		Boot(0, "amy@vendor.example");
		Device.latitude = 25.01f;
		Device.wifiBSSID = "0A:1B:2C:3D:4E:5F";
		Tap(3, 3);
		Assert.True(MapScreen.systeminfostr.StartsWith("打卡完成 下班A"), State());
		Assert.Equal("a:1b:2c:3d:4e:5f", Records(103).Last().Get(9));
	}
}
