/*
 * Runs the app's punch, proxy punch, sales visit and leave flows end to end against the in-process
 * replacement server from AppServerTest. The constructor adds company ACME01 to the server's
 * store, and Staff registers an employee through the server's PHP-style endpoints. Boot restarts
 * the app scene as the employee build (bossmode 0) or the company build (bossmode 1). Tap presses
 * a menu button and runs frames until the request it started has been answered. Assertions read
 * MapScreen.systeminfostr, menu labels, PlayerPrefs, mails in the outbox folder and this company's
 * records in the store, filtered by record type.
 */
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

/// Jobs of clocking in and out, proxy punches, sales visits and leave (8, 9, 11, 12, 13, 14, 26, 27, 28, 31): the
/// scene of example/, the sender, decodewww() and the replacement server.
[Collection("engine")]
public class PunchJobTests : AppServerTest
{
	/// <summary>
	/// The company record; its fields are set by index and read by the app as the site's settings.
	/// </summary>
	readonly Rec company;

	public PunchJobTests()
	{
		company = srv.store.AddCompany("ACME01", "pw123", "Acme", "boss@mail.example");
		// Fields 7 and 8 hold the site's longitude and latitude, matching the device position Boot
		// sets. Field 10 set to 1 turns on the GPS lock that the first punch test expects.
		company.Set(7, "121.5"); company.Set(8, "25.0"); company.Set(10, "1");
	}

	/// <summary>
	/// Sends a GET straight to the store without going through the app; used only for setup.
	/// </summary>
	string Ask(string php, string query) { return srv.store.Answer("GET", "/workdacar/" + php, query, null, null); }

	/// A verified employee of ACME01 (account, user code, staff record), as jobs 3 and 7 make it.
	string Staff(string name)
	{
		// The user code comes back base64-encoded and is decoded before it is saved to ACME01 with
		// staff id "E" plus the name.
		Ask("createmember.php", name + "%40vendor.example&dev0");
		string code = StringCode.decodebase64str(Ask("getuserid.php", name + "%40vendor.example&dev0"));
		Ask("saveuser.php", code + "&ACME01&E" + name + "&" + name + "&&pw&0&dev0");
		return code;
	}

	/// A fresh start of one build with the scene of example/, the phone at the company's site (the help pages of the
	/// menus that have one seen, gamedata.cs:416-437); the employee build waits for its records, the company build logs
	/// in with the login kind given.
	static void Boot(int bossmode, string phoneid, string kind = "386")
	{
		// Preferences are key, value pairs. The rules are marked accepted and each listed help
		// page is marked "2", so no help page covers the menus being tapped.
		var prefs = new System.Collections.Generic.List<string> { "userrulestr", "accepted" };
		foreach (int i in new[] { 1, 3, 7, 11, 16, 17, 24, 25, 27, 35, 36, 37, 39, 40, 41, 42, 43, 44 }) prefs.AddRange(new[] { "showhelpmenu" + i, "2" });
		// Only the employee build gets a phone id; the company build passes null.
		if (phoneid != null) prefs.AddRange(new[] { "phoneid", phoneid });
		AppScene.Start(bossmode, prefs.ToArray());
		// The device is placed at the site's coordinates after Start.
		Device.latitude = 25.0f;
		Device.longitude = 121.5f;
		if (bossmode == 0) {
			// The employee build is ready when menu 3 is open, Ready holds and record 102 has
			// loaded.
			Until(() => workdacar.gamemenuobj[3].closetype == 1 && Ready() && gamedata2.allrecord.Count > 104 && gamedata2.allrecord[102] != null);
			Assert.Equal(1, workdacar.gamemenuobj[3].closetype);
			return;
		}
		Assert.True(Until(() => workdacar.gamemenuobj[12].closetype == 1 && Ready()));
		// The login fields are the company id, the login kind and the password; Tap(12, 6) sends
		// them.
		workdacar.gamemenuobj[12].labelstr[31] = "ACME01";
		workdacar.gamemenuobj[12].labelstr[32] = kind;
		workdacar.gamemenuobj[12].labelstr[33] = "pw123";
		Tap(12, 6);
		Assert.True(Until(() => workdacar.bosslogin > 0 && Idle()));
	}

	/// <summary>
	/// Returns false if the condition is not met within the engine limit of 15 passed to RunUntil.
	/// </summary>
	static bool Until(Func<bool> cond) { return Engine.RunUntil(cond, 15); }
	/// Idle, and past the second after the last request in which DoOnGUI drops presses.
	static bool Ready() { return Idle() && workdacar.getverid == 1 && gametime.nowgametime - workdacar.loadingtime > 1.5f; }
	/// <summary>
	/// True when no request is running or queued, no record type is awaited and no received text is
	/// left unprocessed.
	/// </summary>
	static bool Idle() { return workdacar.RunWwwOpId == 0 && workdacar.WwwObject.nowwww == 0 && workdacar.needrecordtypedata == 0 && workdacar.userallrecvstr.Length == 0; }

	/// A tap on button id of a menu (its rect on the canvas), then frames until the request it sends is answered.
	static new void Tap(int menu, int id)
	{
		Until(Ready);
		// Clears the notice, so the assertions that follow see only text produced by this tap.
		MapScreen.systeminfomode = 0;
		MapScreen.systeminfostr = "";
		Rect r = workdacar.gamemenuobj[menu].btnrect[id - 1];
		Engine.Click(r.x + r.width / 2, r.y + r.height / 2);
		// Three frames let the press be handled and its request begin. Waiting on Idle at once
		// could succeed before anything was sent.
		Engine.RunFrames(3);
		Until(Idle);
	}

	/// <summary>
	/// Only records of the given type that belong to this company.
	/// </summary>
	Rec[] Records(int type) { return srv.store.data.records.Where(r => r.type == type && r.acc == company.acc).ToArray(); }

	[Fact]
	public void Job8_ClockInAtTheSiteIsRecordedOnceWithItsPlace()
	{
		string code = Staff("amy");
		Boot(0, "amy@vendor.example");
		Assert.Equal(1, workdacar.GPSLockCanDaCar0);
		Tap(3, 2);
		// The notice begins with the confirmation, the type 上班A and today's date in yyyy-M-d form.
		Assert.StartsWith("打卡完成 上班A" + DateTime.Now.ToString("yyyy-M-d"), MapScreen.systeminfostr);
		Rec p = Records(103).Single();
		// Fields 0 to 3 are the company, user code, staff id and name, field 6 is the punch type,
		// and fields 7 and 8 are the position.
		Assert.Equal(new[] { "ACME01", code, "Eamy", "amy", "上班A", "121.5", "25" }, new[] { 0, 1, 2, 3, 6, 7, 8 }.Select(p.Get));
		// The record's date and time (fields 4 and 5) are saved as work0 and shown in menu 3.
		Assert.Equal(p.Get(4) + " " + p.Get(5), PlayerPrefs.GetString("work0"));
		Assert.Equal(p.Get(4) + " " + p.Get(5), workdacar.gamemenuobj[3].labelstr[20]);

		// A second clock-in the same day is answered with text 200.
		Tap(3, 2);
		Assert.Equal(workdacar.getlanguagestr(200), MapScreen.systeminfostr);
		Device.latitude = 25.01f;                // 1.1 km from the site, which locks punches to its GPS range
		// A clock-out 1.1 km from the site is refused with text 171.
		Tap(3, 3);
		Assert.Equal(workdacar.getlanguagestr(171), MapScreen.systeminfostr);
		// Switches the company to a Wi-Fi check (BSSID in field 9, field 10 off, field 11 on). The
		// reboot makes the app read these settings again.
		company.Set(9, "0a-1b-2c-3d-4e-5f"); company.Set(10, "0"); company.Set(11, "1");
		Boot(0, "amy@vendor.example");
		Device.latitude = 25.01f;
		// The device reports the BSSID in upper case with colons. The punch is expected to store
		// it in lower case with colons, without the leading zero of the first byte.
		Device.wifiBSSID = "0A:1B:2C:3D:4E:5F";
		Tap(3, 3);
		Assert.StartsWith("打卡完成 下班A", MapScreen.systeminfostr);
		Assert.Equal("a:1b:2c:3d:4e:5f", Records(103).Last().Get(9));
	}

	[Fact]
	public void Job8_PhotoOfThePunchIsMailedToTheCompany()
	{
		Staff("amy");
		// With this Paid setting, a clock-in opens the camera first and stores nothing until the
		// photo button (text 147) is pressed.
		Paid("ACME01", "", "1");
		Boot(0, "amy@vendor.example");
		Tap(3, 2);
		Assert.True(WebCam.camview > 0);
		Assert.Empty(Records(103));
		Assert.True(Engine.ClickText(workdacar.getlanguagestr(147)));
		// Waits for the punch record, Idle, and exactly one jpg in the outbox.
		Assert.True(Until(() => Records(103).Length == 1 && Idle() && Directory.Exists(srv.store.OutboxFolder) && Directory.GetFiles(srv.store.OutboxFolder, "*.jpg").Length == 1));
		string mail = File.ReadAllText(Directory.GetFiles(srv.store.OutboxFolder, "*.txt").Single());
		Assert.Contains("To: boss@mail.example", mail);
		Assert.Contains("打卡完成 上班A", mail);
	}

	[Fact]
	public void Job8_ThePhotoWaitsWhileTheCameraIsAskedFor()
	{
		Staff("amy");
		Paid("ACME01", "", "1");
		Boot(0, "amy@vendor.example");
		Until(Ready);
		Engine.AdvanceTime(10);                       // the app has run for more than the photo's 10 seconds
		// The camera permission is withheld, so the app asks and waits with hasauthor at 1.
		// Granting it lets the camera open within three frames.
		Application.granted = 0;
		try {
			Rect r = workdacar.gamemenuobj[3].btnrect[1];
			Engine.Click(r.x + r.width / 2, r.y + r.height / 2);
			Assert.True(Until(() => WebCam.hasauthor == 1));
			Application.granted = UserAuthorization.WebCam;    // the person allows the camera
			Engine.RunFrames(3);
			Assert.True(WebCam.camview > 0);
			Assert.True(Engine.ClickText(workdacar.getlanguagestr(147)));
			Assert.True(Until(() => Records(103).Length == 1 && Idle() && Directory.Exists(srv.store.OutboxFolder) && Directory.GetFiles(srv.store.OutboxFolder, "*.jpg").Length == 1));
		}
		finally { Application.granted = UserAuthorization.WebCam; }
	}

	[Fact]
	public void Job9_Job31_ProxyPunchNeedsTheBoundTerminal()
	{
		string code = Staff("amy");
		// Logging in with kind "001" on a terminal that is not bound, a proxy punch from menu 9 is
		// refused and nothing is stored.
		Boot(1, null, "001");
		// Tapping the first row of the staff list fills menu 9 with that employee's code.
		Tap(17, 21);
		Assert.Equal(code, workdacar.gamemenuobj[9].labelstr[11]);
		Tap(9, 2);
		Assert.Equal("未綁定無法代打卡!!", MapScreen.systeminfostr);
		Assert.Empty(Records(103));

		Boot(1, null, "002");
		Assert.Equal("未綁定", workdacar.gamemenuobj[15].labelstr[7]);
		// A kind "002" login binds the terminal from menu 15. This stores gamedata.mobileid in
		// company field 30 and mails a notice of the change.
		Tap(15, 8);
		Assert.Equal("已綁定", workdacar.gamemenuobj[15].labelstr[7]);
		Assert.Equal(gamedata.mobileid, company.Get(30));
		Assert.True(Until(() => Directory.Exists(srv.store.OutboxFolder) && Directory.GetFiles(srv.store.OutboxFolder).Any(f => File.ReadAllText(f).Contains("變更綁定設備通知"))));

		// After binding, a kind "001" login can proxy-punch a clock-out for the chosen employee.
		Boot(1, null, "001");
		Tap(17, 21);
		Tap(9, 3);
		Assert.StartsWith("代打卡完成 下班A", MapScreen.systeminfostr);
		Assert.Equal(new[] { code, "下班A" }, new[] { 1, 6 }.Select(Records(103).Single().Get));
	}

	[Fact]
	public void Job28_MissedPunchIsAddedAfterTheConfirmation()
	{
		string code = Staff("amy");
		Paid("ACME01", "10", "");
		Boot(1, null);
		// Menus 10, 34 and 17 lead to menu 36 for the chosen employee.
		Tap(10, 16);
		Tap(34, 5);
		Tap(17, 21);
		Assert.Equal(1, workdacar.gamemenuobj[36].closetype);
		string[] l = workdacar.gamemenuobj[36].labelstr;
		// Hour 25 is refused with text 134. Hour 8 leads to confirmation 2203, and OK stores the
		// time as "08:05:00" from hour 8, minute 5, second 0.
		l[20] = "25"; l[21] = "5"; l[22] = "0";
		Tap(36, 3);
		Assert.Equal(workdacar.getlanguagestr(134), MapScreen.systeminfostr);
		l[20] = "8";
		Tap(36, 3);
		Assert.Equal(2203, MapScreen.systeminfomode);
		Assert.True(Engine.ClickText("OK"));
		Engine.RunFrames(3);
		Until(Idle);
		Assert.StartsWith("打卡完成 下班A", MapScreen.systeminfostr);
		Rec p = Records(103).Single();
		Assert.Equal(new[] { code, DateTime.Now.ToString("yyyy-M-d"), "08:05:00", "下班A" }, new[] { 1, 4, 5, 6 }.Select(p.Get));
	}

	[Fact]
	public void Job27_AttendanceNotesAreAddedLimitedAndDeleted()
	{
		string code = Staff("amy");
		Paid("ACME01", "10", "");
		Boot(1, null);
		Tap(10, 16);
		Tap(34, 3);
		Tap(17, 21);
		// l is the live label array of menu 35, so writing to it fills the form directly.
		string[] l = workdacar.gamemenuobj[35].labelstr;
		// Submitting an empty note is refused with text 137.
		Tap(35, 16);
		Assert.Equal(workdacar.getlanguagestr(137), MapScreen.systeminfostr);
		// Of four notes, three are stored and the fourth is refused with text 189.
		for (int n = 1; n <= 4; n++) {
			l[17] = "事假"; l[18] = "" + n;
			Tap(35, 16);
		}
		Assert.Equal(workdacar.getlanguagestr(189), MapScreen.systeminfostr);
		Assert.Equal(new[] { "1", "2", "3" }, Records(103).Select(r => r.Get(10)));
		Assert.Contains("事假 3", l[27]);
		// Button 21 deletes the first note, leaving notes 2 and 3.
		Tap(35, 21);
		Assert.Equal(workdacar.getlanguagestr(107), MapScreen.systeminfostr);
		Assert.Equal(new[] { "2", "3" }, Records(103).Select(r => r.Get(10)));
		Assert.Equal(code, Records(103)[0].Get(1));
	}

	[Fact]
	public void Job11_Job12_Job26_LeaveIsRequestedListedAndApproved()
	{
		string code = Staff("amy");
		Boot(0, "amy@vendor.example");
		// The employee reaches the leave form through menus 3, 8, 32 and 33. Submitting without a
		// type and hours is answered with text 53.
		Tap(3, 11);
		Tap(8, 14);
		Tap(32, 3);
		Tap(33, 4);
		Assert.Equal(workdacar.getlanguagestr(53), MapScreen.systeminfostr);
		workdacar.gamemenuobj[33].labelstr[26] = "特休";
		workdacar.gamemenuobj[33].labelstr[27] = "8";
		Tap(33, 4);
		Assert.Equal(workdacar.getlanguagestr(52), MapScreen.systeminfostr);
		Rec leave = Records(108).Single();
		// The leave record stores the type in field 7, the hours in field 8 and status "0" in
		// field 11.
		Assert.Equal(new[] { "ACME01", code, "Eamy", "amy", "特休", "8", "0" }, new[] { 0, 1, 2, 3, 7, 8, 11 }.Select(leave.Get));
		// Back through menus 32 and 28, the request is listed and opens in menu 29; button 2
		// returns to menu 28.
		Tap(33, 2);
		Tap(32, 4);
		Tap(28, 3);
		Assert.Equal("特休", workdacar.gamemenuobj[29].labelstr[26]);
		Tap(29, 2);
		Assert.Equal(1, workdacar.gamemenuobj[28].closetype);

		Paid("ACME01", "10", "");
		// The company reaches the same list through menus 10, 34 and 28. Button 9 in menu 29 sets
		// status field 11 to "1" and field 6 to today's date.
		Boot(1, null);
		Tap(10, 16);
		Tap(34, 4);
		Tap(28, 3);
		Tap(29, 9);
		Assert.Equal(workdacar.getlanguagestr(52), MapScreen.systeminfostr);
		Assert.Equal("1", leave.Get(11));
		Assert.Equal(DateTime.Now.ToString("yyyy-M-d"), leave.Get(6));
	}

	[Fact]
	public void Job13_SalesVisitArriveAndLeaveWithTheDailyLimit()
	{
		string code = Staff("amy");
		Paid("ACME01", "10", "");
		// A daily limit of 2: arriving and leaving use both, so a third arrival is refused with
		// text 191.
		srv.store.Setting("salesdaylimit", "2");
		Boot(0, "amy@vendor.example");
		Tap(3, 10);
		Assert.Equal(1, workdacar.gamemenuobj[42].closetype);
		Tap(42, 7);
		Assert.StartsWith(workdacar.getlanguagestr(127) + " 到達", MapScreen.systeminfostr);
		Tap(42, 8);
		Assert.StartsWith(workdacar.getlanguagestr(127) + " 離開", MapScreen.systeminfostr);
		Assert.Equal(new[] { "到達", "離開" }, Records(109).Select(r => r.Get(5)));
		Assert.Equal(code, Records(109)[0].Get(1));
		// Label 4 of menu 42 starts with the date and time of the last visit.
		Assert.StartsWith(Records(109)[1].Get(3) + " " + Records(109)[1].Get(4), workdacar.gamemenuobj[42].labelstr[4]);
		Tap(42, 7);
		Assert.Equal(workdacar.getlanguagestr(191), MapScreen.systeminfostr);
		Assert.Equal(2, Records(109).Length);
	}

	[Fact]
	public void Job13_AVisitAfterTheStaffRowIsDeletedIsNotRecorded()
	{
		Staff("amy");
		Paid("ACME01", "10", "");
		Boot(0, "amy@vendor.example");
		Tap(3, 10);
		// Deletes staff row 1 on the server while menu 42 is open. The next arrival stores nothing
		// and clears label 3.
		Ask("delrecord104.php", company.acc + "&1");
		Tap(42, 7);
		Assert.Empty(Records(109));
		Assert.Equal("", workdacar.gamemenuobj[42].labelstr[3]);
	}

	[Fact]
	public void Job14_AVisitJustSentShowsInTheOwnSalesReport()
	{
		Staff("amy");
		Paid("ACME01", "10", "");
		Boot(0, "amy@vendor.example");
		Tap(3, 10);
		Tap(42, 7);
		// Button 9 opens the employee's own report in menu 43, showing text 115 followed by the
		// visit time.
		Tap(42, 9);
		Assert.Equal(1, workdacar.gamemenuobj[43].closetype);
		Assert.Equal(workdacar.getlanguagestr(115) + " " + Records(109).Single().Get(4), workdacar.gamemenuobj[43].labelstr[30]);
	}
}
