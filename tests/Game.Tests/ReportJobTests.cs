/*
 * Covers the report and export jobs end to end. Records are written straight into the server's
 * store by Put, Punch and Visit, employees are registered through the HTTP endpoints, and the app
 * is restarted as either build before menus are tapped. Results are read from menu label slots,
 * URLs the app opened, mails in the store's outbox and the CSV files those links serve. today, day
 * and month are taken once when the class loads and give the date forms the app writes: yyyy-M-d
 * for days, and yyyyMM or yyyyMMdd in file names.
 */
extern alias server;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using Xunit;
using WorkServer = server::WorkServer;
using Rec = server::Rec;

/// Jobs 10, 24, 25 and 30 (reports and exports), through the start, the sender, decodewww() and the
/// server; punches and visits are put into the server's store in the layout workdacar.Reports.cs reads.
[Collection("engine")]
public class ReportJobTests : AppServerTest
{
	readonly Rec company;
	/// <summary>
	/// The punch type used for most rows.
	/// </summary>
	const string type = "上班A";
	static readonly DateTime today = DateTime.Now;
	static readonly string day = today.Year + "-" + today.Month + "-" + today.Day;
	static readonly string month = today.ToString("yyyyMM");

	public ReportJobTests()
	{
		company = srv.store.AddCompany("ACME01", "pw123", "Acme", "boss@mail.example");
	}

	/// <summary>
	/// Sorted by file name; callers take the last entry as the newest mail. Returns an empty array
	/// before any mail exists.
	/// </summary>
	string[] Outbox() { return Directory.Exists(srv.store.OutboxFolder) ? Directory.GetFiles(srv.store.OutboxFolder).OrderBy(f => f).Select(File.ReadAllText).ToArray() : new string[0]; }

	/// A record as its job stores it (the test's own write into the server's store).
	void Put(int type, params string[] f)
	{
		// Holds the store's lock while counting and adding, so the id is computed from the same
		// list the record joins.
		lock (srv.store) {
			// Ids run per company and type from 1: the first punch gets 1, the next 2.
			var r = new Rec { acc = company.acc, type = type, id = srv.store.data.records.Count(x => x.acc == company.acc && x.type == type) + 1 };
			for (int i = 0; i < f.Length; i++) r.Set(i, f[i]);
			srv.store.data.records.Add(r);
		}
	}

	/// <summary>
	/// Layout: 0 company, 1 code, 2 staff id "E-" plus code, 3 name, 4 date, 5 time, 6 type, 7
	/// longitude, 8 latitude, then two empty fields.
	/// </summary>
	void Punch(string code, string name, string date, string time, string type) { Put(103, "ACME01", code, "E-" + code, name, date, time, type, "121.5", "25.04", "", ""); }
	/// <summary>
	/// Layout: 0 company, 1 code, 2 name, 3 date, 4 time, 5 arrive or leave, 6 place, 7 and 8
	/// position.
	/// </summary>
	void Visit(string code, string name, string date, string time, string kind) { Put(109, "ACME01", code, name, date, time, kind, "Shop", "121.5", "25.04", ""); }

	/// A verified employee account joined to the company; returns its user code.
	string Employee(string email, string name)
	{
		Get(W + "createmember.php?" + Uri.EscapeDataString(email) + "&dev0");
		// Creating the account mails a link; fetching that link from the newest mail completes the
		// verification.
		Get(Outbox().Last().Split('\n').Single(l => l.StartsWith("http://")).Trim());
		string code = StringCode.decodebase64str(Get(W + "getuserid.php?" + Uri.EscapeDataString(email) + "&dev0"));
		Get(W + "saveuser.php?" + code + "&ACME01&E-" + code + "&" + Uri.EscapeDataString(name) + "&&1&0&dev0");
		return code;
	}

	/// A fresh start of one build, as the scene of example/ holds it.
	static void Boot(int bossmode, params string[] prefs)
	{
		// Marks the help pages of menus 3, 16, 17, 39 and 40 as seen.
		var seen = new[] { 3, 16, 17, 39, 40 }.SelectMany(i => new[] { "showhelpmenu" + i, "2" });
		AppScene.Start(bossmode, new[] { "userrulestr", "accepted" }.Concat(seen).Concat(prefs).ToArray());
	}

	static bool Until(Func<bool> cond) { return Engine.RunUntil(cond, 15); }
	static bool Idle() { return workdacar.RunWwwOpId == 0 && workdacar.WwwObject.nowwww == 0 && workdacar.needrecordtypedata == 0 && workdacar.userallrecvstr.Length == 0; }
	static string[] Row(int menu, int slot, int n) { return Enumerable.Range(slot, n).Select(k => workdacar.gamemenuobj[menu].labelstr[k]).ToArray(); }

	static void BossLogin()
	{
		Boot(1);
		// Waits for the login menu and for getrecordstep to pass 102 before filling in the fields.
		Assert.True(Until(() => workdacar.gamemenuobj[12].closetype == 1 && Idle() && workdacar.getrecordstep > 102));
		workdacar.gamemenuobj[12].labelstr[31] = "ACME01";
		workdacar.gamemenuobj[12].labelstr[33] = "pw123";
		Tap(12, 6);
		// Login is complete once company menu 10 is open with the company id set.
		Assert.True(Until(() => workdacar.gamemenuobj[10].closetype == 1 && workdacar.bosscompanyid == "ACME01" && Idle()));
	}

	static void UserStart(string code, string email)
	{
		Boot(0, "phoneid", email);
		// If the wait fails, the message shows the user id, the running request id and the record
		// count.
		Assert.True(Until(() => workdacar.userid == code && Idle() && gamedata2.allrecord.Count > 104), workdacar.userid + ":" + workdacar.RunWwwOpId + ":" + gamedata2.allrecord.Count);
	}

	[Fact]
	public void Job10_OwnMonthlyAttendanceReportAndItsCsv()
	{
		string amy = Employee("amy@mail.example", "Amy");
		string bob = Employee("bob@mail.example", "Bob");
		// Amy has two punches today and one last month, and Bob one today. Amy's report shows only
		// her own rows for this month: clock-in at slot 20, clock-out at slot 30, and slot 40
		// empty. The position is shown as latitude,longitude.
		Punch(amy, "Amy", day, "8:30:00", "上班A");
		Punch(bob, "Bob", day, "8:40:00", "上班A");
		Punch(amy, "Amy", today.AddMonths(-1).ToString("yyyy-M-d"), "8:00:00", "上班A");
		Punch(amy, "Amy", day, "17:05:00", "下班A");
		UserStart(amy, "amy@mail.example");
		Tap("選單");
		Tap(8, 7);
		Assert.True(Until(() => workdacar.gamemenuobj[5].closetype == 1 && Idle()));
		Assert.Equal(new[] { day, "8:30:00", "上班A", "25.04,121.5" }, Row(5, 20, 4));
		Assert.Equal(new[] { day, "17:05:00", "下班A" }, Row(5, 30, 3));
		Assert.Equal("", workdacar.gamemenuobj[5].labelstr[40]);

		Tap(5, 5);
		// The app opens the CSV link itself. Company, user code and month name the file, which
		// holds a header and Amy's two rows, the 17:05 row last.
		string link = W + "ACME01_" + amy + "_" + month + ".csv";
		Assert.True(Until(() => Application.openedURLs.Contains(link)));
		string[] csv = Get(link).TrimEnd().Split("\r\n");
		Assert.Equal(3, csv.Length);
		Assert.StartsWith(day + ",17:05:00," + amy, csv[2]);
	}

	/// The link in the newest mail, after the mail has arrived.
	string MailedLink(int mails)
	{
		// Waits until the mail count is reached and the notice reports the mail as sent.
		Assert.True(Until(() => Outbox().Length == mails && MapScreen.systeminfostr == "Email已送出"));
		return Outbox().Last().Split('\n').Single(l => l.StartsWith("http://")).Trim();
	}

	[Fact]
	public void Job25_EmployeesMonthlyReportAndTheMonthCsvByMail()
	{
		string amy = Employee("amy@mail.example", "Amy");
		Punch(amy, "Amy", day, "8:30:00", type);
		// KB0009 is not a registered employee, but the punch still appears in the month CSV after
		// Amy's earlier one.
		Punch("KB0009", "Zed", day, "9:10:00", type);
		BossLogin();
		Tap(10, 11);
		Assert.True(workdacar.gamemenuobj[16].closetype == 1);
		int mails = Outbox().Length;
		Tap(16, 7);
		string link = MailedLink(mails + 1);
		// The mailed link points to the old/ folder on the reports host.
		Assert.Equal("http://reports.example/workdacar/old/ACME01_" + month + ".csv", link);
		Assert.StartsWith("To: boss@mail.example", Outbox().Last());
		string[] csv = Get(link).TrimEnd().Split("\r\n");
		Assert.Equal(3, csv.Length);
		Assert.StartsWith(day + ",8:30:00," + amy + ",E-" + amy + ",Amy," + type, csv[1]);
		Assert.StartsWith(day + ",9:10:00,KB0009", csv[2]);

		// Button 20 opens the employee list in menu 17. Picking Amy opens her report in menu 5,
		// with one row and slot 30 empty.
		Tap(16, 20);
		Assert.True(Until(() => workdacar.gamemenuobj[17].closetype == 1 && Idle() && workdacar.gamemenuobj[17].labelstr[20] == amy));
		Tap(17, 21);
		Assert.True(Until(() => workdacar.gamemenuobj[5].closetype == 1 && Idle() && workdacar.gamemenuobj[5].labelstr[20] != ""));
		Assert.Equal(new[] { day, "8:30:00", type }, Row(5, 20, 3));
		Assert.Equal("", workdacar.gamemenuobj[5].labelstr[30]);
	}

	[Fact]
	public void Job25_TheEmployeeListLogsNoWebPassword()
	{
		string amy = Employee("amy@mail.example", "Amy");
		// Stores web password wp4711. The log captured while the list loads must show the field
		// masked and not the raw value.
		Get(W + "saveuser.php?" + amy + "&ACME01&E-" + amy + "&Amy&&wp4711&0&dev0");
		BossLogin();
		Tap(10, 11);
		string log = Logged(() => { Tap(16, 20); Assert.True(Until(() => workdacar.gamemenuobj[17].closetype == 1 && Idle() && workdacar.gamemenuobj[17].labelstr[20] == amy)); });
		Assert.Contains("員工網頁密碼: ***", log);
		Assert.DoesNotContain("k:4,wp4711", log);
	}

	[Fact]
	public void Job25_TheChosenMonthNeedsVipAndAnEmptyMonthIsMailedEmpty()
	{
		BossLogin();
		Tap(10, 11);
		// Without a paid level, choosing a month is refused with text 133; no export starts and no
		// mail is sent.
		Tap(16, 8);
		Assert.Equal(workdacar.getlanguagestr(133), MapScreen.systeminfostr);
		Engine.RunFrames(5);
		Assert.Equal(0, workdacar.monthexportop);
		Assert.Empty(Outbox());

		Paid("ACME01", "1", "");
		BossLogin();
		Tap(10, 11);
		// With the paid level "1", a month two back with no punches is mailed with "(0)", and its
		// CSV holds only the header.
		DateTime before = today.AddMonths(-2);
		workdacar.gamemenuobj[16].labelstr[7] = "" + before.Year;
		workdacar.gamemenuobj[16].labelstr[8] = "" + before.Month;
		Tap(16, 8);
		string link = MailedLink(1);
		Assert.EndsWith("ACME01_" + before.ToString("yyyyMM") + ".csv", link);
		Assert.Contains("(0)", Outbox().Last());
		Assert.Single(Get(link).TrimEnd().Split("\r\n"));
		// Month 13 is refused with a notice.
		workdacar.gamemenuobj[16].labelstr[8] = "13";
		Tap(16, 8);
		Assert.Equal("年月輸入錯誤", MapScreen.systeminfostr);
	}

	[Fact]
	public void Job25_NoExportWithoutAVerifiedCompanyEmail()
	{
		// Clearing field 29 leaves the company without a verified email, so the export is refused
		// and no mail goes out.
		lock (srv.store) company.Set(29, "");
		BossLogin();
		Tap(10, 11);
		Tap(16, 6);
		Assert.True(Until(() => MapScreen.systeminfostr == "無認證email,無法輸出" && Idle()));
		Assert.Equal("", workdacar.monthexportfilename);
		Assert.Empty(Outbox());
		// Called directly, the mail endpoint answers "nodata".
		Assert.Equal("nodata", Get("http://www.gamesite.example/workdacar/sendreportemail.php?ACME01_" + month + ".csv&reports.example/workdacar/old/ACME01_" + month + ".csv&x%40mail.example"));
		// The query is base64-encoded and then URL-escaped. A file name with this company's prefix
		// is accepted; one with another prefix gets "nodata".
		Func<string, string> save4 = q => Get(W + "saverecordfile4.php?" + Uri.EscapeDataString(StringCode.encodebase64str(q)));
		Assert.Equal("ACME01_20260101.csv,0", save4("ACME01&ACME01_20260101.csv"));
		Assert.Equal("nodata", save4("ACME01&OTHER_20260101.csv"));
	}

	[Fact]
	public void Job30_SalespeoplesVisitReportsAndTheirExport()
	{
		// Staff record 104 for KB0001. KB0002's visit last month must stay out of this month's
		// export.
		Put(104, "ACME01", "KB0001", "S-1", "Ken", "", "");
		Visit("KB0001", "Ken", day, "10:00:00", "到達");
		Visit("KB0001", "Ken", day, "10:45:00", "離開");
		Visit("KB0002", "Kim", today.AddMonths(-1).ToString("yyyy-M-d"), "9:00:00", "到達");
		Paid("ACME01", "10", "");
		BossLogin();
		// Menu 10 buttons 19 and then 6 open sales menu 39, which the paid level 10 allows.
		Tap(10, 19);
		Tap(10, 6);
		Assert.True(Until(() => workdacar.gamemenuobj[39].closetype == 1 && Idle()));
		workdacar.gamemenuobj[39].labelstr[7] = "" + today.Year;
		workdacar.gamemenuobj[39].labelstr[8] = "" + today.Month;
		Tap(39, 8);
		string link = MailedLink(1);
		Assert.Equal("http://reports.example/workdacar/sales/ACME01_" + month + ".csv", link);
		string[] csv = Get(link).TrimEnd().Split("\r\n");
		// The sales CSV holds a header and only this month's two visits of KB0001, in time order.
		Assert.Equal(new[] { day + ",10:00:00,KB0001,Ken,到達,Shop,121.5,25.04,", day + ",10:45:00,KB0001,Ken,離開,Shop,121.5,25.04," }, csv.Skip(1));

		// Button 18 lists salespeople in menu 17. Picking KB0001 opens menu 40 with the arrival at
		// slot 30, the leave at slot 33, and slot 40 empty.
		Tap(39, 18);
		Assert.True(Until(() => workdacar.gamemenuobj[17].closetype == 1 && Idle() && workdacar.gamemenuobj[17].labelstr[20] == "KB0001"));
		Tap(17, 21);
		Assert.True(Until(() => workdacar.gamemenuobj[40].closetype == 1 && Idle() && workdacar.gamemenuobj[40].labelstr[30] != ""));
		Assert.Equal(workdacar.getlanguagestr(115) + " 10:00:00", workdacar.gamemenuobj[40].labelstr[30]);
		Assert.Equal(workdacar.getlanguagestr(118) + " 10:45:00", workdacar.gamemenuobj[40].labelstr[33]);
		Assert.Equal("", workdacar.gamemenuobj[40].labelstr[40]);
	}

	[Fact]
	public void Job30_SalesReportsNeedVipTen()
	{
		// Level 5 is below the 10 that sales reports need, so they are refused with text 133 and
		// menu 39 does not open.
		Paid("ACME01", "5", "");
		BossLogin();
		Tap(10, 19);
		Tap(10, 6);
		Assert.Equal(workdacar.getlanguagestr(133), MapScreen.systeminfostr);
		Assert.NotEqual(1, workdacar.gamemenuobj[39].closetype);
	}

	[Fact]
	public void Job24_TodaysAttendanceAndItsCsv()
	{
		BossLogin();
		// Punches added after login are read when the list opens. The menu shows Bob in slots 20
		// to 24 and Amy from slot 30, without yesterday's punch. The CSV lists Amy's 8:30 row
		// before Bob's 8:59 row.
		Punch("KB0002", "Bob", day, "8:59:10", type);
		Punch("KB0001", "Amy", day, "8:30:00", type);
		Punch("KB0001", "Amy", today.AddDays(-1).ToString("yyyy-M-d"), "8:00:00", type);
		Tap(10, 8);
		Assert.True(Until(() => workdacar.gamemenuobj[13].closetype == 1 && Idle() && workdacar.gamemenuobj[13].labelstr[30] != ""));
		Assert.Equal(new[] { "KB0002", "E-KB0002", "Bob", "8:59:10", "25.04,121.5" }, Row(13, 20, 5));
		Assert.Equal("KB0001", workdacar.gamemenuobj[13].labelstr[30]);
		Assert.Equal("", workdacar.gamemenuobj[13].labelstr[40]);

		Tap(13, 8);
		// The daily CSV is named with yyyyMMdd.
		string link = W + "ACME01_" + today.ToString("yyyyMMdd") + ".csv";
		Assert.True(Until(() => Application.openedURLs.Contains(link)));
		string[] csv = Get(link).TrimEnd().Split("\r\n");
		Assert.Equal(3, csv.Length);
		Assert.StartsWith(day + ",8:30:00,KB0001,E-KB0001,Amy," + type, csv[1]);
		Assert.StartsWith(day + ",8:59:10,KB0002", csv[2]);
	}

	[Fact]
	public void Job24_ADayWithoutPunchesShowsNoRowsAndAnEmptyCsv()
	{
		// There is only a punch from yesterday, so today's list is empty and the CSV holds just
		// the header, which begins with the column names.
		Punch("KB0001", "Amy", today.AddDays(-1).ToString("yyyy-M-d"), "8:00:00", type);
		BossLogin();
		Tap(10, 8);
		Assert.True(Until(() => workdacar.gamemenuobj[13].closetype == 1 && Idle()));
		Assert.Equal("", workdacar.gamemenuobj[13].labelstr[20]);
		Tap(13, 8);
		string link = W + "ACME01_" + today.ToString("yyyyMMdd") + ".csv";
		Assert.True(Until(() => Application.openedURLs.Contains(link)));
		Assert.StartsWith("日期,時間,使用者代碼", Assert.Single(Get(link).TrimEnd().Split("\r\n")));
	}
}
