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
public class CompanyJobTests : AppServerTest
{

	/// A start of the boss build with the saved values of the last run.
	static void Boot()
	{
		AppScene.Start(1, "userrulestr", "accepted");
		// Start-up counts as finished only when all three conditions hold within the limit of 15
		// that Until passes; otherwise the assert fails the test there.
		Assert.True(Until(() => workdacar.getverid == 1 && Idle() && workdacar.getrecordstep > 102));
		// Moves past the second after a request in which DoOnGUI drops presses, so the test's
		// first press is not lost.
		Engine.AdvanceTime(1.5f);
		Engine.RunFrames(2);
	}

	static bool Until(Func<bool> cond) { return Engine.RunUntil(cond, 15); }
	/// <summary>
	/// Unlike the base class's Idle, this one leaves userallrecvstr out, so text still waiting in
	/// it does not hold a Press back.
	/// </summary>
	static bool Idle() { return workdacar.RunWwwOpId == 0 && workdacar.WwwObject.nowwww == 0 && workdacar.needrecordtypedata == 0; }
	/// A press of a button, as DoOnGUI reports it (a second after the last request, as a person is never
	/// quicker), then frames until the requests it made are answered.
	static void Press(int menu, int btn)
	{
		Engine.AdvanceTime(1.5f);
		Engine.RunFrames(1);
		// Clears the message box, as Tap(menu, btn) does, before the press is set.
		MapScreen.systeminfomode = 0;
		// Setting pushbtnid skips the hit test on the button's rect that Tap(menu, btn) does with
		// a click.
		workdacar.gamemenuobj[menu].pushbtnid = btn;
		Engine.RunFrames(3);
		Assert.True(Until(Idle));
	}
	static string[] Menu(int menu) { return workdacar.gamemenuobj[menu].labelstr; }
	/// <summary>
	/// Single throws unless exactly one type-102 record has this id in field 0, so a second company
	/// with the same id would fail every test that calls this.
	/// </summary>
	Rec Company(string id) { return srv.store.data.records.Single(r => r.type == 102 && r.Get(0) == id); }

	/// The phone joins a Wi-Fi access point (NetWorkInfo reads it every 3 s).
	static void Wifi(string bssid)
	{
		Device.wifiBSSID = bssid;
		// 3.5 s is longer than the 3 s between NetWorkInfo's reads, so the next frame sees the new
		// BSSID.
		Engine.AdvanceTime(3.5f);
		Engine.RunFrames(1);
	}

	/// The company made by the wizard, logged in after a new start, with what a paid order gives it (VIP type,
	/// point counts) when given: its e-mail verified by the mailed link, as the order needs.
	string LoggedIn(string vip = "", string points = "")
	{
		string id = Created();
		// Runs for any purchase, e.g. LoggedIn("", "2002003"), where vip + points is "2002003".
		// Single needs exactly one mail in the outbox: the wizard's verification mail.
		if (vip + points != "") {
			Get(File.ReadAllText(Directory.GetFiles(srv.store.OutboxFolder).Single()).Split('\n').Single(l => l.StartsWith("http://")).Trim());
			Paid(id, vip, points);
		}
		// Restarts so that the login happens after a fresh start, as a boss's does.
		Boot();
		Login(id, "pw123");
		return id;
	}

	/// <summary>
	/// Calls the store directly, with no HTTP and no app, to set up or probe server state.
	/// </summary>
	string Answer(string php, string query) { return srv.store.Answer("GET", "/workdacar/" + php, query, null, null); }
	/// <summary>
	/// Ordered by record id, so First() is the earliest row of that type for the company.
	/// </summary>
	IEnumerable<Rec> Rows(int type, string id) { return srv.store.data.records.Where(r => r.type == type && r.acc == Company(id).acc).OrderBy(r => r.id); }

	/// Logs in to the company (menu 12) as a boss does after a start.
	static void Login(string id, string password)
	{
		// Fields 31 and 33 of menu 12 are the id and password boxes that button 6 sends.
		Menu(12)[31] = id;
		Menu(12)[33] = password;
		Tap(12, 6);
		Assert.Equal(1, workdacar.gamemenuobj[10].closetype);
	}

	/// A company with its boss, made through the wizard (job 19).
	string Created(string email = "boss@mail.example")
	{
		// The wizard takes the boss's login e-mail from this pref; Job19 finds it in field 2 of
		// the company record.
		PlayerPrefs.SetString("phoneid", email);
		Boot();
		Assert.Equal(1, workdacar.gamemenuobj[12].closetype);
		Press(12, 9);
		Assert.Equal(1, workdacar.gamemenuobj[46].closetype);
		Menu(46)[11] = "Acme";
		Menu(46)[12] = "pw123";
		Press(46, 14);
		Press(26, 3);
		Assert.Equal(1, workdacar.gamemenuobj[46].closetype);
		Press(46, 15);
		Wifi("00:11:22:33:44:55");
		Press(47, 4);
		Press(47, 10);
		// Typed latitude first; Job19 shows the record keeping longitude in field 7 and latitude
		// in field 8.
		Menu(48)[17] = "25.03,121.56";
		Press(48, 10);
		Menu(49)[11] = "Head office";
		Press(49, 10);
		// Stays empty when the server refuses the company; see ALoginEmailCreatesOneCompanyOnly.
		return workdacar.selfcreatecompanyid;
	}

	[Fact]
	public void Job19_WizardCreatesTheCompanyAndTheNextStartLogsIn()
	{
		string id = Created();
		Assert.StartsWith("CA", id);
		Rec c = Company(id);
		// Field map of the company record: 1 name, 2 login e-mail, 13 password, 35 site name, 7
		// longitude, 8 latitude.
		Assert.Equal(new[] { "Acme", "boss@mail.example", "pw123", "Head office", "121.56", "25.03" }, new[] { c.Get(1), c.Get(2), c.Get(13), c.Get(35), c.Get(7), c.Get(8) });
		Assert.Equal("Acme", Menu(1)[32]);
		// Closing the wizard must show message 214 and return to the login menu, with menu 50
		// closed.
		Press(50, 10);
		Assert.Equal(workdacar.getlanguagestr(214), MapScreen.systeminfostr);
		Assert.Equal(1, workdacar.gamemenuobj[12].closetype);
		Assert.NotEqual(1, workdacar.gamemenuobj[50].closetype);

		Boot();
		// After a restart the login box is already filled with the id of the company just made.
		Assert.Equal(id, Menu(12)[31]);
		Login(id, "pw123");
		Assert.Equal("Head office", workdacar.allcompnydacarpoint[0].storename);
		Assert.Equal(121.56f, workdacar.allcompnydacarpoint[0].gpslon);
	}
	[Fact]
	public void Job20_CompanySettingsAreSavedAndTheNewPasswordLogsIn()
	{
		string id = LoggedIn();
		Tap(10, 6);
		Tap(99, 1);
		Assert.Equal("Acme", Menu(1)[32]);
		Menu(1)[32] = "Acme Ltd";
		Menu(1)[37] = "hr@mail.example";
		Menu(1)[44] = "newpw";
		// Button 77 opens menu 26; typing "Tokyo" there, then buttons 4 and 3, puts a zone
		// starting "(UTC+09:00)" into field 76.
		Tap(1, 77);
		Menu(26)[3] = "Tokyo";
		Tap(26, 4);
		Tap(26, 3);
		string zone = Menu(1)[76];
		Assert.StartsWith("(UTC+09:00)", zone);
		Tap(1, 121);
		Rec c = Company(id);
		// The new contact address goes to field 6 and the zone to field 16; the login e-mail in
		// field 2 stays as it was.
		Assert.Equal(new[] { "Acme Ltd", "hr@mail.example", "newpw", "boss@mail.example", zone }, new[] { c.Get(1), c.Get(6), c.Get(13), c.Get(2), c.Get(16) });
		string mail = Directory.GetFiles(srv.store.OutboxFolder).Select(File.ReadAllText).Single(m => m.StartsWith("To: hr@"));
		// Follows the verification link by passing its query string to the store. c was fetched
		// before this call, so the next assert relies on the store changing that same record
		// object.
		Answer("verifycompanyemail.php", mail.Split('\n').Single(l => l.StartsWith("http://")).Trim().Split('?')[1]);
		Assert.Equal("hr@mail.example", c.Get(29));

		Boot();
		Login(id, "newpw");
		Tap(10, 6);
		Assert.Equal(("Acme Ltd", zone), (Menu(1)[32], Menu(1)[76]));
		Assert.Equal("hr@mail.example", workdacar.selfcreatecompanyconfirmemail);
	}

	[Fact]
	public void ACompanyRecordOfTwentyNineFieldsOpensItsSettings()
	{
		Rec c = srv.store.AddCompany("ACME01", "pw123", "Acme", "");
		// Keeps only fields 0 to 28, so settings must still open when a record has fewer fields
		// than the app writes.
		c.f.RemoveRange(29, c.f.Count - 29);
		Boot();
		Login("ACME01", "pw123");
		Tap(10, 6);
		Tap(99, 1);
		Assert.Equal("Acme", Menu(1)[32]);
	}

	[Fact]
	public void CompanyFormIsRefusedWithABadEmailOrPassword()
	{
		string id = LoggedIn();
		Press(10, 6);
		Menu(1)[37] = "nomail";
		// Button 121 saves; a bad address must be refused with message 205.
		Press(1, 121);
		Assert.Equal(workdacar.getlanguagestr(205), MapScreen.systeminfostr);
		Menu(1)[37] = "boss@mail.example";
		Menu(1)[44] = "a386";
		Press(1, 121);
		// A password containing 386 is refused with the app's own text, and field 13 keeps the old
		// password.
		Assert.Equal("BOSS登入密碼不可為386,請更換其他密碼", MapScreen.systeminfostr);
		Assert.Equal("pw123", Company(id).Get(13));
	}

	[Fact]
	public void ALoginEmailCreatesOneCompanyOnly()
	{
		string id = Created();
		// Runs the wizard again with the same phoneid e-mail: it must be refused, back at the
		// login menu, with no company id.
		Created();
		Assert.Equal(workdacar.getlanguagestr(231), MapScreen.systeminfostr);
		Assert.Equal(1, workdacar.gamemenuobj[12].closetype);
		Assert.Equal("", workdacar.selfcreatecompanyid);
		// The first query also carries the e-mail that already has a company; the second carries
		// no e-mail. The server must refuse both.
		Assert.Equal("nodata", Answer("addrecord102.php", "-1&102&1&2&boss%40mail.example&-1&102&1&1&Other"));
		Assert.Equal("nodata", Answer("addrecord102.php", "-1&102&1&1&NoLogin"));
		Assert.Single(srv.store.data.records.Where(r => r.type == 102));
		// The pref keeps the first company's id after the refused attempt.
		Assert.Equal(id, PlayerPrefs.GetString("bosslogincompanyid"));
	}

	[Fact]
	public void Job21_PunchSiteWithItsWifiAndLocksIsSaved()
	{
		string id = LoggedIn("205");
		Press(10, 17);
		Assert.Equal(1, workdacar.gamemenuobj[27].closetype);
		Assert.Equal(("Head office", "25.03,121.56"), (Menu(27)[18], Menu(27)[16]));
		Wifi("66:77:88:99:aa:bb");
		Press(27, 5);
		Press(27, 7);
		Press(27, 6);
		Menu(27)[16] = "25.05,121.5";
		Menu(27)[18] = "Main door";
		Press(27, 10);
		Rec c = Company(id);
		// ToUpper makes the check independent of the case in which the BSSID is stored. Fields 10
		// and 11 come back after restart as the site's gpslock and wifilock.
		Assert.Equal(new[] { "Main door", "121.5", "25.05", "66:77:88:99:AA:BB", "1", "0" }, new[] { c.Get(35), c.Get(7), c.Get(8), c.Get(9).ToUpper(), c.Get(10), c.Get(11) });

		Boot();
		Login(id, "pw123");
		var site = workdacar.allcompnydacarpoint[0];
		Assert.Equal(("Main door", 25.05f, 1, 0), (site.storename, site.gpslat, site.gpslock, site.wifilock));
		Press(10, 17);
		// Thirty presses of button 9 must leave field 8 at "30".
		for (int k = 0; k < 30; k++) Press(27, 9);
		Assert.Equal("30", Menu(27)[8]);
	}

	[Fact]
	public void SiteGpsLockNeedsAWifiOrAPosition()
	{
		string id = LoggedIn();
		Press(10, 17);
		Press(27, 23);
		Press(27, 6);
		// Without a purchase, button 6 is refused with message 174 and gpslock stays 0.
		Assert.StartsWith(workdacar.getlanguagestr(174), MapScreen.systeminfostr);
		Assert.Equal(0, workdacar.allcompnydacarpoint[0].gpslock);
		Press(27, 7);
		Assert.Equal(0, workdacar.allcompnydacarpoint[0].wifilock);
	}

	[Fact]
	public void Job22_CheckpointsAreUploadedAndReadBack()
	{
		// The packed count "2002003" must give two of each kind of checkpoint.
		string id = LoggedIn("", "2002003");
		Assert.Equal((2, 2, 2), (workdacar.Beacons, workdacar.Wifis, workdacar.Specs));
		Tap(10, 19);
		Tap(10, 11);
		Menu(51)[16] = "ABCD-1234";
		Menu(51)[18] = "Door";
		Tap(51, 10);
		// Field 0 is skipped; after it, a type-111 row holds the name and then the code.
		Assert.Equal(new[] { "Door", "ABCD-1234" }, Rows(111, id).First().f.Skip(1));
		Tap(10, 16);
		Menu(52)[16] = "00:11:22:33:44:55";
		Menu(52)[18] = "Office";
		Tap(52, 10);
		Assert.Equal("Office", Rows(112, id).First().Get(1));
		Tap(10, 9);
		Menu(53)[16] = "SPOT-7";
		Menu(53)[18] = "Gate";
		Tap(53, 10);
		Assert.Equal(new[] { "Gate", "SPOT-7" }, Rows(113, id).First().f.Skip(1));

		Boot();
		Login(id, "pw123");
		Tap(10, 19);
		Tap(10, 11);
		Assert.Equal(("ABCD-1234", "Door"), (Menu(51)[16], Menu(51)[18]));
		Tap(51, 2);
		Tap(10, 16);
		Assert.Equal(("00:11:22:33:44:55", "Office"), (Menu(52)[16], Menu(52)[18]));
		Tap(52, 2);
		// Back keeps the points just read (the punch place check reads them).
		Assert.Equal("00:11:22:33:44:55", workdacar.allwifipoint[0].wificode);
		Tap(10, 9);
		Assert.Equal(("SPOT-7", "Gate"), (Menu(53)[16], Menu(53)[18]));
	}

	[Fact]
	public void CheckpointsNeedTheirCountFromThePurchase()
	{
		LoggedIn();
		Press(10, 19);
		Press(10, 11);
		// With no purchase the counts are zero, so menus 51 and 53 do not open and messages 220
		// and 232 are shown instead.
		Assert.Equal(workdacar.getlanguagestr(220), MapScreen.systeminfostr);
		Assert.NotEqual(1, workdacar.gamemenuobj[51].closetype);
		Press(10, 9);
		Assert.Equal(workdacar.getlanguagestr(232), MapScreen.systeminfostr);
		Assert.NotEqual(1, workdacar.gamemenuobj[53].closetype);
	}

	[Fact]
	public void Job23_StaffAreAddedEditedAndDeleted()
	{
		// Makes a member account on the server directly. Its user code is the base64-decoded
		// answer of getuserid.
		Answer("createmember.php", "amy%40mail.example&dev0");
		string code = StringCode.decodebase64str(Answer("getuserid.php", "amy%40mail.example&dev0"));
		string id = LoggedIn();
		Press(10, 7);
		Assert.Equal(1, workdacar.gamemenuobj[11].closetype);
		Press(11, 4);
		Menu(11)[20] = code;
		Menu(11)[21] = "E01";
		Menu(11)[22] = "Amy";
		Press(11, 21);
		Assert.Equal(code + workdacar.getlanguagestr(141), MapScreen.systeminfostr);
		// A type-104 row holds company id, user code, staff number and name. The user's type-101
		// record links back to the company through field 1.
		Assert.Equal(new[] { id, code, "E01", "Amy" }, Rows(104, id).Single().f.Take(4));
		Assert.Equal(id, srv.store.data.records.Single(r => r.type == 101 && r.acc == code).Get(1));
		Assert.Equal((code, "Amy"), (Menu(11)[20], Menu(11)[22]));

		Boot();
		Login(id, "pw123");
		Press(10, 7);
		Assert.Equal("Amy", Menu(11)[22]);
		// The first press of 21 loads the row for editing; the second saves the changed name.
		Press(11, 21);
		Menu(11)[22] = "Amy Chen";
		Press(11, 21);
		Assert.Equal("Amy Chen", Rows(104, id).Single().Get(3));
		Press(11, 21);
		Menu(11)[22] = "";
		// Saving with an empty name deletes the row and clears the user's company link in field 1
		// of the type-101 record.
		Press(11, 21);
		Assert.Equal("刪除完成", MapScreen.systeminfostr);
		Assert.Empty(Rows(104, id));
		Assert.Equal("", srv.store.data.records.Single(r => r.type == 101 && r.acc == code).Get(1));
	}

	[Fact]
	public void StaffNeedAKnownUserCodeAndAFreeSeat()
	{
		Answer("createmember.php", "amy%40mail.example&dev0");
		string code = StringCode.decodebase64str(Answer("getuserid.php", "amy%40mail.example&dev0"));
		string id = LoggedIn();
		Press(10, 7);
		Press(11, 4);
		Menu(11)[20] = "KB9999";
		Press(11, 21);
		// An unknown user code is refused with the app's own message.
		Assert.Equal("無法加入", MapScreen.systeminfostr);
		string acc = Company(id).acc;
		// With field 26 set to "1", one member fits: the first add returns the code and a second
		// gives "nodata;companyusersfull".
		Company(id).Set(26, "1");
		Assert.Contains(code, StringCode.decodebase64str(Answer("addrecord104.php", acc + "&104&-1&1&" + code)));
		Answer("createmember.php", "bob%40mail.example&dev1");
		string bob = StringCode.decodebase64str(Answer("getuserid.php", "bob%40mail.example&dev1"));
		Assert.Equal("nodata;companyusersfull", Answer("addrecord104.php", acc + "&104&-1&1&" + bob));

		Boot();
		Login(id, "pw123");
		Press(10, 7);
		Press(11, 4);
		// After restart, opening the add screen of a full company shows message 131.
		Assert.Equal(workdacar.getlanguagestr(131), MapScreen.systeminfostr);
	}

	[Fact]
	public void Job29_SalesCheckpointsAndTheirRadius()
	{
		string id = LoggedIn("10");
		Press(10, 19);
		Press(10, 7);
		Assert.Equal(1, workdacar.gamemenuobj[37].closetype);
		// The point string puts longitude before the x and latitude after it; menu 37 shows it as
		// "latitude,longitude" in field 101.
		Assert.Equal(1, workdacar.addsalesdacarpoint("121.56x25.03xx"));
		Engine.RunFrames(2);
		Assert.True(Until(Idle));
		Assert.Equal("25.03,121.56", Menu(37)[101]);
		Menu(37)[102] = "Client A";
		Press(37, 3);
		// A type-110 row is company id, client name and the point string exactly as passed.
		Assert.Equal(new[] { id, "Client A", "121.56x25.03xx" }, Rows(110, id).Single().f);
		Press(37, 1);
		Press(10, 19);
		Press(10, 6);
		Assert.Equal(1, workdacar.gamemenuobj[38].closetype);
		Press(38, 7);
		Press(38, 10);
		// Buttons 7 and 10 of menu 38 store ":1" in field 33, which after restart appears in field
		// 40 of menu 14.
		Assert.Equal(":1", Company(id).Get(33));

		Boot();
		Login(id, "pw123");
		Assert.Equal(":1", Menu(14)[40]);
		Press(10, 19);
		Press(10, 7);
		Assert.Equal("Client A", Menu(37)[102]);
		// Button 103 and then save remove the row and empty the point field.
		Press(37, 103);
		Press(37, 3);
		Assert.Empty(Rows(110, id));
		Assert.Equal("", Menu(37)[101]);
	}
}
