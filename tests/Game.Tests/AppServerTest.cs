extern alias server;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using Xunit;

/// The app's server replacement in-process on a free loopback port, which http_proxy names as a run of the app does,
/// with the app's saved values kept in the test's own folder; the scene and the app's statics are reset after.
public abstract class AppServerTest : IDisposable
{
	protected readonly server::WorkServer srv = new server::WorkServer();
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "apptest" + Guid.NewGuid().ToString("N"));
	protected readonly HttpClient http;
	protected const string W = "http://www.worksite.example/workdacar/";

	protected AppServerTest()
	{
		StringCode.initcharrndtable();
		int port = srv.Start(0, folder);
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		http = new HttpClient(new HttpClientHandler { Proxy = new WebProxy("http://127.0.0.1:" + port), UseProxy = true });
		PlayerPrefs.path = Path.Combine(folder, "prefs.json");
	}

	public void Dispose()
	{
		Engine.Reset();
		StaticState.Restore();
		Environment.SetEnvironmentVariable("http_proxy", null);
		srv.Stop();
		Directory.Delete(folder, true);
	}

	protected string Get(string url) { return http.GetStringAsync(url).Result; }

	/// A tap on the button with the caption, message box closed and past the second after a request in which DoOnGUI
	/// drops presses; then frames until the request that it sends is answered.
	protected static void Tap(string caption)
	{
		MapScreen.closeinfo(0);
		Engine.AdvanceTime(2);
		Engine.RunFrames(2);
		Assert.True(Engine.ClickText(caption), caption);
		Engine.RunFrames(3);
		Engine.RunUntil(Idle, 15);
	}

	/// The same for a tap on button btn of a menu (its rect on the canvas).
	protected static void Tap(int menu, int btn)
	{
		Engine.AdvanceTime(1.5f);
		Engine.RunFrames(1);
		MapScreen.systeminfomode = 0;
		Rect r = workdacar.gamemenuobj[menu].btnrect[btn - 1];
		Engine.Click(r.x + r.width / 2, r.y + r.height / 2);
		Engine.RunFrames(3);
		Assert.True(Engine.RunUntil(Idle, 15));
	}

	/// What the app writes to its log (Debug.Log, player.log of a run) while run runs.
	protected static string Logged(Action run)
	{
		FieldInfo f = typeof(Debug).GetField("log", BindingFlags.NonPublic | BindingFlags.Static);
		object old = f.GetValue(null);
		StringWriter log = new StringWriter();
		f.SetValue(null, TextWriter.Synchronized(log));
		try { run(); }
		finally { f.SetValue(null, old); }
		return log.ToString();
	}

	static bool Idle() { return workdacar.RunWwwOpId == 0 && workdacar.WwwObject.nowwww == 0 && workdacar.needrecordtypedata == 0 && workdacar.userallrecvstr.Length == 0; }

	/// What a purchase gives a company (VIP type, packed checkpoint counts), behind a paid order: an item that grants
	/// it, its order, the billing's answer (MarkPaid) and its processing from the root's device, as the app's root does.
	protected void Paid(string companyid, string viptype, string checkpoints)
	{
		srv.store.Setting("rootpassword", "r00t");
		Get(W + "companylogin.php?&000&r00t&rootdev");
		int item = srv.store.AddItem("VIP", "150", "30", "5", "1", "http://pay.example/buy", viptype, checkpoints).id;
		string order = StringCode.decodebase64str(Get(W + "addorder.php?" + companyid + "&" + item)).Split(',')[1];
		Assert.True(srv.store.MarkPaid(int.Parse(order)));
		Assert.DoesNotContain("nodata", Get(W + "processorder.php?" + order + "&rootdev"));
	}
}
